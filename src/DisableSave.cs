/*
 * Task that sets Disablesave on the game instance; EnableSave clears it again.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

public class DisableSave : ActionTask {
	
	protected override void OnExecute() {
		GameManager.GameInstance.Disablesave=true;
		base.OnExecute();
		EndAction(true);
	}
}
