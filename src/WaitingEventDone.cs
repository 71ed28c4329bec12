using UnityEngine;
using NodeCanvas.Framework;
using NodeCanvas.Tasks.Actions;
using ParadoxNotion;
using ParadoxNotion.Design;

//wait until the game date reaches the date of the given event
public class WaitingEventDone : ConditionTask
{
	public eventname EventName;

	protected override bool OnCheck()
	{

		// Uses >= so a passed date also succeeds.
		return GameManager.GameInstance.Date >=  GameManager.Instance.geteventdate(EventName);


	}
}
