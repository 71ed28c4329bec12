/*
 * Task that passes the configured research name to addavailableresearch, then ends the action
 * successfully.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;


public class AddAvailableResearch : ActionTask {
	public string ResearchName;

	protected override void OnExecute() {
		GameManager.Instance.addavailableresearch(ResearchName);
		base.OnExecute();
		EndAction(true);
	}
}
