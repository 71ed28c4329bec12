/*
 * Tracks one employee's training course and applies its result. The training is stored by name and
 * looked up through DataStore on each access. An ActivityProgress times it over the training's
 * length in days. applyeffect raises the employee's stats and frees the employee for work.
 */
using UnityEngine;
using System;

[System.Serializable]
public class TrainingProggress
{
    /// <summary>
    /// The training's name; TrainingID converts between this name and the Training record.
    /// </summary>
    string _training;
    Employee _employee;
    ActivityProgress _activity;

    public TrainingProggress(Training training, Employee employee)
    {
        TrainingID = training;
        _employee = employee;
        // Runs from the current game date to that date plus training.time days.
        _activity = new ActivityProgress(GameManager.GameInstance.Date, GameManager.GameInstance.Date.AddDays(training.time));

    }


    public TrainingProggress(TrainingProggress copy)
    {
        _training = copy._training;
        // The employee is rebuilt through its copy constructor, while the activity field is
        // assigned as it is.
        _employee = new Employee(copy._employee);
        _activity = copy._activity;
    }

    public Training TrainingID
    {
        get { return DataStore.Instance.getTraining(_training); }
        set { _training = value.name; }
    }
    public Employee EmployeeID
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
        foreach (statvalue i in TrainingID.statincrement)
        {
            switch (i.stat)
            {
                case stattype.maxaesthetic:
                    // Entries of a max type raise a stat's ceiling by the full value.
                    _employee.Stats["aesthetic"].Max += i.value;
                    break;
                case stattype.maxtech:
                    _employee.Stats["tech"].Max += i.value;
                    break;
                case stattype.maxusability:
                    _employee.Stats["usability"].Max += i.value;
                    break;
                case stattype.maxmarketing:
                    _employee.Stats["marketing"].Max += i.value;
                    break;
                case stattype.aesthetic:
                    // Adds a random amount that is never below 1; the lower bound is the value
                    // minus half of it rounded up, and the upper argument is value plus one, so a
                    // value of 4 passes bounds 2 and 5.
                    _employee.Stats["aesthetic"].Value += Mathf.Max(UnityEngine.Random.Range(i.value - Mathf.CeilToInt(i.value / 2f), i.value + 1), 1);
                    break;
                case stattype.tech:
                    _employee.Stats["tech"].Value += Mathf.Max(UnityEngine.Random.Range(i.value - Mathf.CeilToInt(i.value / 2f), i.value + 1), 1);
                    break;
                case stattype.usability:
                    _employee.Stats["usability"].Value += Mathf.Max(UnityEngine.Random.Range(i.value - Mathf.CeilToInt(i.value / 2f), i.value + 1), 1);
                    break;
                case stattype.marketing:
                    _employee.Stats["marketing"].Value += Mathf.Max(UnityEngine.Random.Range(i.value - Mathf.CeilToInt(i.value / 2f), i.value + 1), 1);
                    break;
            }
        }

        // After the stats change, the employee's behaviour returns to work, the employee is marked
        // available and free, and the training counter goes up.
        GameManager.Instance.getemployeebehavior(_employee).Status = stats.work;
        _employee.Available = true;
        _employee.Activity = "Free";
        GameManager.GameInstance.Trainingcount += 1;
    }
}
