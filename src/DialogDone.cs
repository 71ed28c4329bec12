/*
 * Task that clears GameManager's dialog flag and ends the action successfully.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;

public class DialogDone : ActionTask {
	
	protected override void OnExecute() {
		GameManager.Instance.dialog=false;
		base.OnExecute();
		EndAction(true);
	}
}
