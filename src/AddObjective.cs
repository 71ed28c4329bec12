/*
 * Task that passes the configured objective text to addobjective and ends successfully.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;



public class AddObjective : ActionTask {
	public string objective;
	protected override void OnExecute() {
		GameManager.Instance.addobjective(objective);
		base.OnExecute();
		EndAction(true);
	}
}
