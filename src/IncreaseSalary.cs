/*
 * Two tasks that use getvar to read the event variable at employeeindex and pass it, together with
 * percentage, either to raisesalary or to raisemotivation.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

/// <summary>
/// Raise Salary
/// </summary>
public class IncreaseSalary : ActionTask {
	public eventname EventName;
	public float percentage;
	public int employeeindex;
	/// <summary>
	/// The variable comes from getvar with EventName, so the chosen index must hold a value those
	/// methods can use.
	/// </summary>
	protected override void OnExecute() {
		GameManager.Instance.raisesalary(GameManager.Instance.getvar(EventName,employeeindex),percentage);
		base.OnExecute();
		EndAction(true);
	}
}

/// <summary>
/// Raise Motivation
/// </summary>
public class IncreaseEmployeeMotivation : ActionTask {
	public eventname EventName;
	public float percentage;
	public int employeeindex;
	protected override void OnExecute() {
		// This follows the same lookup as IncreaseSalary but sends the result to raisemotivation.
		GameManager.Instance.raisemotivation(GameManager.Instance.getvar(EventName,employeeindex),percentage);
		base.OnExecute();
		EndAction(true);
	}
}
