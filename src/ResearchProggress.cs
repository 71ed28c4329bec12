/*
 * Tracks one research project: the Research, its employees by name and accumulated points.
 * doResearch adds each employee's stat for the research's statType times efficiency.
 * getResearchProggress turns the points into a fraction of statValue. ResearchDone or
 * researchcancel frees the employees, and ResearchDone also records the research and notifies
 * GameManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class ResearchProggress
{
    Research _research;
    float researchpoint;
    ActivityProgress _activity;
    List<string> _employee = new List<string>();
    public ResearchProggress(Research research, List<string> employee)
    {
        _research = research;
        // The caller's list object is kept rather than copied, so changes to it affect this
        // project.
        _employee = employee;
        // The end is left at default(DateTime), while progress comes from points.
        Activity = new ActivityProgress(GameManager.Instance.Date, default(DateTime));
    }
    public ResearchProggress(ResearchProggress copy)
    {
        _research = new Research(copy._research);
        _employee = new List<string>();
        foreach (var item in copy._employee)
        {
            _employee.Add(item);
        }
        _activity = copy._activity;
        researchpoint = copy.researchpoint;
    }
    public Research ResearchID { get { return _research; } set { _research = value; } }
    public List<string> EmployeeID { get { return _employee; } set { _employee = value; } }
    public ActivityProgress Activity { get { return _activity; } set { _activity = value; } }
    public float ResearchPoint {  get { return researchpoint; } set { researchpoint = value; } }
    void Start()
    {
        
    }

    void Update()
    {
        
    }
    public void doResearch()
    {
        foreach (var item in EmployeeID)
        {
            ResearchPoint += GameManager.Instance.getemployeebyname(item).Stats[ResearchID.statType].Value * GameManager.Instance.getemployeebyname(item).geteffeiciency();
        }
    }
    public float getResearchProggress()
    {
        // 45 points against a statValue of 60 gives 0.75, and 90 points clamps to 1.
        return Mathf.Clamp(ResearchPoint / ResearchID.statValue,0,1);
    }
    public void researchcancel()
    {
        foreach (var item in EmployeeID)
        {
            GameManager.Instance.getemployeebyname(item).Available = true;
            GameManager.Instance.getemployeebyname(item).Activity = "Free";
        }
    }
    public void ResearchDone()
    {
        foreach (var emp in EmployeeID)
        {
            GameManager.Instance.getemployeebyname(emp).Available = true;
            GameManager.Instance.getemployeebyname(emp).Activity = "Free";
        }
        //add unlockable event
        if (ResearchID.unlockable != UIName.none)
        {
            GameManager.Instance.addunlockevent(ResearchID.unlockable);
        }
        GameManager.GameInstance.CompanyProperties.CompanyResearch.Add(ResearchID);
        GameManager.Instance.checknext(ResearchID);
        GameManager.Instance.senddata("ResearchDone", ResearchID.name);
    }
}
