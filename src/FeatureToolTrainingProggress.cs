/*
 * Tracks an employee's training on one feature tool over a span of days starting from the current
 * game date. When applyeffect runs, it adds the tool ID to the employee's skills, frees the
 * employee and sets their behaviour status to work.
 */
using System;
using UnityEngine;

[Serializable]
public class FeatureToolTrainingProggress
{
	int featuretoolID;
	string employeename;
	ActivityProgress act;

	public FeatureToolTrainingProggress(int id = -1, string employeename="", int time=0)

    {
		// If either argument keeps its default, no field is set, so Act stays null and
		// featuretoolID stays 0.
		if (employeename != string.Empty && id!=-1)
		{
			this.featuretoolID = id;
			this.employeename = employeename;
			this.Act = new ActivityProgress(GameManager.GameInstance.Date, GameManager.GameInstance.Date.AddDays(time));
		}
    }

	public FeatureToolTrainingProggress(FeatureToolTrainingProggress copy)
    {
		this.featuretoolID = copy.featuretoolID;
		this.employeename = copy.employeename;
		// Act is shared by reference, so a date change made through either object shows in both.
		this.Act = copy.Act;
    }

	public ActivityProgress Act
	{
		get
		{
			return act;
		}

		set
		{
			act = value;
		}
	}

    void Start () {
		
	}

	public void applyeffect()
    {
		// Does nothing when the employee name is null or empty.
		if (!string.IsNullOrEmpty(employeename) && featuretoolID != -1)
		{
			Debug.Log("apply");
			GameManager.Instance.getemployeebyname(employeename).Skillslist.Add(featuretoolID);
			GameManager.Instance.getemployeebyname(employeename).Available = true;
            GameManager.Instance.getemployeebyname(employeename).Activity = "Free";
            GameManager.Instance.getemployeebehavior(employeename).Status = stats.work;
		}
    }
}
