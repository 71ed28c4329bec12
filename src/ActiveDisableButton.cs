/*
 * Task that forwards the configured UI name and active flag to activedisablebutton, then ends
 * successfully.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;

public class ActiveDisableButton : ActionTask {
	public UIName uiname;
	public bool active;
	
	protected override void OnExecute() {
		GameManager.Instance.activedisablebutton(uiname,active);
		base.OnExecute();
		EndAction(true);
	}
}
