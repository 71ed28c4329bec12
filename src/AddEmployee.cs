/*
 * Task that creates an employee from inspector values and sets its salary and four stats before
 * handing it to AddEmployee.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

/// <summary>
/// Add Employee;
/// </summary>
public class AddEmployee : ActionTask {
	public string Name;
	public int Salary;
	public float Tech;
	public float Usability;
	public float Aesthetic;
	public float Marketing;
	public EmployeeTitle title;
	public Sprite sprit;
	
	protected override void OnExecute() {
		// sprit must be assigned, because only its name is stored; the hire date is the game's
		// current Date.
		Employee emp = new Employee(Name,sprit.name,GameManager.Instance.Date,title);
		emp.Salary=Salary;
		emp.Stats["tech"].Value=Tech;
		emp.Stats["aesthetic"].Value=Aesthetic;
		emp.Stats["usability"].Value=Usability;
		emp.Stats["marketing"].Value=Marketing;
		GameManager.Instance.AddEmployee(emp);
		Debug.Log("Add Employee");
		base.OnExecute();
		EndAction(true);
	}
}
