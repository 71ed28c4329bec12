using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

/// <summary>
/// Boost Company Stats
/// </summary>
public class AddCompanyStat : ActionTask {
	public float Tech;
	public float Usability;
	public float Aesthetic;
	public float Marketing;
	/// <summary>
	/// Adds to the company stat boosts rather than setting them, so repeated runs stack. The four
	/// keys are those Company.initStats creates.
	/// </summary>
	protected override void OnExecute() {
		Debug.Log(string.Format("Boost Company Stat : T={0},U={1},A={2},M={3}",Tech,Usability,Aesthetic,Marketing));
		GameManager.GameInstance.CompanyProperties.StatsBoost["tech"]+=Tech;
		GameManager.GameInstance.CompanyProperties.StatsBoost["usability"]+=Usability;
		GameManager.GameInstance.CompanyProperties.StatsBoost["aesthetic"]+=Aesthetic;
		GameManager.GameInstance.CompanyProperties.StatsBoost["marketing"]+=Marketing;
		base.OnExecute();
		EndAction(true);
	}
}
