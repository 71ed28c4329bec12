using NodeCanvas.Framework;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// Action task that picks one employee who joined within the minimum-month window for the given
/// event and raises that employee's salary by salarymodifier percent.
/// </summary>
public class RaiseEmployeeSalaryEvent : ActionTask {
    List<Employee> fpool = new List<Employee>();
    public eventname currentevent;
    public float salarymodifier;
    protected override void OnExecute() {
        fpool = new List<Employee>();
        foreach(Employee e in GameManager.GameInstance.CompanyProperties.Employees) {
            // A month is taken as 30 days here; for example a minimum of 2 months keeps employees
            // who joined less than 60 days ago.
            if((GameManager.Instance.Date - e.DateJoined).TotalDays < GameManager.Instance.geteventparam(currentevent, unlocktrigger.EmployeeMinimumMonth) * 30) {
                fpool.Add(e);
            }
        }
        if(fpool.Count > 0) {
            // The salary is scaled: a modifier of 5 turns 500 into 525.
            // Nothing changes when no employee is in the window.
            Employee e = fpool[Random.Range(0, fpool.Count)];
            e.Salary = (int)(e.Salary * (100 + salarymodifier) / 100);
        }

        base.OnExecute();
        EndAction(true);
    }
}
