/*
 * Two tasks that add percentage boosts: one to the company market share boost, the other to
 * BoostUser.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

/// <summary>
/// Boost Market Share
/// </summary>
public class BoostMarketShare : ActionTask {
	public float Percentage;
	
	protected override void OnExecute() {
		Debug.Log("Market share Boost : " + Percentage + "%");
		// The value accumulates, e.g. 5 adds 0.05 each run.
		GameManager.GameInstance.BoostCompanyMarketShare += (Percentage / 100f);
		base.OnExecute();
		EndAction(true);
	}
}

/// <summary>
/// Boost number of users by percentage
/// </summary>
public class BoostNumberOfUserByPercentage : ActionTask {
	public float Percentage;
	
	protected override void OnExecute() {
		Debug.Log("User Boost : " + Percentage + "%");
		// The percentage becomes an absolute count when the task runs, so 10 with 2000 ActualUser
		// adds 200.
		GameManager.GameInstance.BoostUser += (GameManager.Instance.ActualUser * (Percentage / 100f));
		base.OnExecute();
		EndAction(true);
	}
}
