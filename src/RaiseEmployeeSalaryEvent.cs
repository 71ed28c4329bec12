using NodeCanvas.Framework;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// Action task that picks one employee who joined within the minimum-month window for the given
/// event and overwrites that employee's salary.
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
            // The salary is replaced, not scaled: a modifier of 5 gives (int)(500 + 5) = 505.
            // Nothing changes when no employee is in the window.
            fpool[Random.Range(0, fpool.Count)].Salary = (int)((salarymodifier * 100) + salarymodifier);
        }

        base.OnExecute();
        EndAction(true);
    }
}
