using System;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

/// <summary>
/// Set the next event date a number of days from now
/// </summary>
public class QuickWait : ActionTask {
	[Range(0,10)]
	public int daytowait=3;
	[Range(0,10)]
	public int randomdayoffset;
	/// <summary>
	/// Counts from today, e.g. wait 3 with offset 2 gives 3 or 4 days, because the int range
	/// excludes the upper bound.
	/// </summary>
	protected override void OnExecute() {
		GameManager.GameInstance.EventDate=GameManager.GameInstance.Date;
		GameManager.GameInstance.EventDate=GameManager.GameInstance.EventDate.AddDays(daytowait+UnityEngine.Random.Range(0,randomdayoffset));
		base.OnExecute();
		EndAction(true);
	}
}
