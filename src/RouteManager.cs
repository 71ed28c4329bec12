using UnityEngine;

/// <summary>
/// The office's paths, on the object tagged "RouteManager". EmployeeBehavior indexes the per-desk
/// arrays by employee number, and mode picks each desk's facing and pose (0 to 3).
/// </summary>
public class RouteManager : MonoBehaviour {
	public SWS.PathManager EnterRoute;
	public SWS.PathManager ExitRoute;
	public SWS.PathManager HiddenRoute;
	public SWS.PathManager[] WalkingRoute;
	public SWS.PathManager[] WorkingRoute;
	public SWS.PathManager[] ExitWorkingRoute;
	public SWS.PathManager[] work;
	public int[] mode;
}
