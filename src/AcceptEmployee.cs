/*
 * Hires the employee that GenerateEmployeeEvent stored under the blackboard key "generate", paying
 * out part of its salary and logging the name.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;

public class AcceptEmployee : ActionTask {

	protected override void OnExecute() {
		GameManager.Instance.playsongs(soundtype.cashout);
		// A tenth of the salary goes to Addcash, e.g. a salary of 500 passes 50.
		GameManager.Instance.Addcash(blackboard.GetValue<Employee>("generate").Salary/10);
		GameManager.Instance.AddEmployee(blackboard.GetValue<Employee>("generate"));
		GameManager.Instance.senddata("AddEmployee",blackboard.GetValue<Employee>("generate").Employeename);
		base.OnExecute();
		EndAction(true);
	}
}
