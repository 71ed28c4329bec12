/*
 * Task that sends the configured event name and type through senddata, logs, and ends
 * successfully.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

public class Addlog : ActionTask {
	public string eventname;
	public string eventtype;
	protected override void OnExecute() {
		GameManager.Instance.senddata(eventname,eventtype);
		Debug.Log("Add Logger");
		base.OnExecute();
		EndAction(true);
	}
}
