/*
 * Tracks a pending hire: the chosen HireAds, the candidate employees and an activity window from
 * today to hiredelay days later. The copy constructor duplicates each employee through Employee's
 * copy constructor.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class HireProggress
{
    string _hiremethod;
    ActivityProgress _activity;
    List<Employee> _employee = new List<Employee>();
    public HireProggress(HireAds hire, List<Employee> employee)
    {
        HireID = hire;
        // The caller's list object is kept rather than copied, so later edits to it show here.
        _employee = employee;
        _activity = new ActivityProgress(GameManager.GameInstance.Date,
            GameManager.GameInstance.Date.AddDays(GameProperties.Instance.hiredelay));
    }
    public HireProggress(HireProggress copy)
    {
        HireID = copy.HireID;
        _employee = new List<Employee>();
        foreach (Employee item in copy._employee)
        {
            _employee.Add(new Employee(item));
        }
        _activity = copy._activity;
    }
    /// <summary>
    /// Only the ad's Name is stored, and each get looks the ad up again in DataStore. A null value
    /// throws on set.
    /// </summary>
    public HireAds HireID
    {
        get { return DataStore.Instance.gethire(_hiremethod); }
        set { _hiremethod = value.Name; }
    }
    public List<Employee> EmployeeID { get { return _employee; } set { _employee = value; } }
    public ActivityProgress Activity { get { return _activity; } set { _activity = value; } }
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
