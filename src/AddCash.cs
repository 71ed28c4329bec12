/*
 * Task that logs the configured amount, passes it unchanged to Addcash and ends successfully.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

public class AddCash : ActionTask {

	public float cash;
	protected override void OnExecute() {
		Debug.Log("add cash : "+cash);
		GameManager.Instance.Addcash(cash);
		base.OnExecute();
		EndAction(true);
	}
}
