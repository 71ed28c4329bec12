/*
 * Task that resolves the event variable at employeeindex through getvar and passes it, with
 * percentage, to extendvacation.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

/// <summary>
/// Extend Vacation
/// </summary>
public class ExtendVacationEvent : ActionTask {
	public eventname EventName;
	public int employeeindex;
	public int percentage;
	protected override void OnExecute() {
		GameManager.Instance.extendvacation(GameManager.Instance.getvar(EventName,employeeindex),percentage);
		base.OnExecute();
		EndAction(true);
	}
}
