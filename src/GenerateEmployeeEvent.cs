/*
 * Task that stores a generateEmployee2 result under the blackboard key "generate", where the
 * recruitment message and accept tasks read it.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

public class GenerateEmployeeEvent : ActionTask {
	public eventname EventName;
	public int employeerateindex;
	protected override void OnExecute() {
		int rate=5;
		blackboard.SetValue("generate",GameManager.Instance.generateEmployee2(rate,null));
		Debug.Log(blackboard.GetValue<Employee>("generate").Employeename);
		base.OnExecute();
		EndAction(true);
	}
}
