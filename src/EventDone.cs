/*
 * Task that passes the configured event to removeevent and ends successfully.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

public class EventDone : ActionTask {
	public eventname ev;
	
	protected override void OnExecute() {
		GameManager.Instance.removeevent(ev);
		base.OnExecute();
		EndAction(true);
	}
}
