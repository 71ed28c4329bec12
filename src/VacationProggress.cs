/*
 * Tracks an employee's vacation, keyed by the employee's name, and applies its motivation effect
 * when it ends.
 */
using UnityEngine;
using System;

[System.Serializable]
public class VacationProggress
{
    /// <summary>
    /// Stores the vacation's name; VacationID looks the record up in DataStore on each access.
    /// </summary>
    string _vacation;
    string _employee;
    ActivityProgress _activity;

    public VacationProggress(Vacation vacation, string employee)
    {
        VacationID = vacation;
        _employee = employee;
        _activity = new ActivityProgress(GameManager.GameInstance.Date, GameManager.GameInstance.Date.AddDays(vacation.time));

    }


    public VacationProggress(VacationProggress copy)
    {
        _vacation = copy._vacation;
        _employee = copy._employee;
        _activity = copy._activity;
    }

    public Vacation VacationID
    {
        get { return DataStore.Instance.getVacation(_vacation); }
        set { _vacation = value.name; }
    }
    public string EmployeeID
    {
        get { return _employee; }
        set { _employee = value; }
    }
    public ActivityProgress Activity
    {
        get { return _activity; }
        set { _activity = value; }
    }

    void Start()
    {

    }

    void Update()
    {

    }

    public void applyeffect()
    {
        // A positive max increase, or a motivation increase of 100 or more, raises the ceiling and
        // calls resetmotivation; otherwise motivationincrement is added to the current motivation.
        if (VacationID.maxmotivationincrement > 0 || VacationID.motivationincrement >= 100)
        {
            GameManager.Instance.getemployeebyname(_employee).Motivation.Max += VacationID.maxmotivationincrement;
            GameManager.Instance.getemployeebyname(_employee).resetmotivation();
        }
        else
        {
            GameManager.Instance.getemployeebyname(_employee).Motivation.Value += VacationID.motivationincrement;
        }

        // Each of these lines looks the employee up by name again; the employee is freed and set
        // back to work, and the vacation counter goes up.
        GameManager.Instance.getemployeebyname(_employee).Available = true;
        GameManager.Instance.getemployeebyname(_employee).Activity = "Free";
        GameManager.Instance.getemployeebehavior(_employee).Status = stats.work;
        GameManager.GameInstance.Vacationcount += 1;
    }
}
