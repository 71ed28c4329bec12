/*
 * Task that clears Disablesave on the game instance and then calls savegame, reversing
 * DisableSave.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

public class EnableSave : ActionTask {
	
	protected override void OnExecute() {
		GameManager.GameInstance.Disablesave=false;
		GameManager.Instance.savegame();
		base.OnExecute();
		EndAction(true);
	}
}
