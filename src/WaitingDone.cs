using UnityEngine;
using NodeCanvas.Framework;
using NodeCanvas.Tasks.Actions;
using ParadoxNotion;
using ParadoxNotion.Design;


//wait until the game date reaches the event date
public class WaitingDone : ConditionTask
{

	protected override bool OnCheck()
	{

		// Uses >= so the check still passes once the date has gone past the event date.
		return GameManager.GameInstance.Date >= GameManager.GameInstance.EventDate;

	}
}
