/*
 * A NodeCanvas condition that succeeds when at least one employee's chosen stat, or the sum or
 * average of the four skill stats, compares true against ammount. Each check scans every employee,
 * so with no employees Any returns false.
 */
using UnityEngine;
using NodeCanvas.Framework;
using NodeCanvas.Tasks.Actions;
using ParadoxNotion;
using ParadoxNotion.Design;
using System.Linq;

public class CheckEmployeeStatsEvent : ConditionTask
{

    public checkvar variable;
    public CompareMethod checkType;
    public eventname EventName;
    public int index;
    public int ammount;

    /// <summary>Called whenever the condition gets checked.
    /// You can want to cache boolean to return here.</summary>
    protected override bool OnCheck()
    {
        switch (variable)
        {
            case checkvar.totalstats:
                // The four skill values are added and the total is truncated to int. For example,
                // 10.5+20+30+40.9 = 101.4 becomes 101.
                return GameManager.GameInstance.CompanyProperties.Employees.Any(x => OperationTools.Compare((int)(x.Stats["tech"].Value + x.Stats["aesthetic"].Value + x.Stats["usability"].Value + x.Stats["marketing"].Value), ammount, checkType));
            case checkvar.averagestats:
                // The cast applies to the sum before dividing by 4, so integer division drops the
                // remainder. For example, 101/4 gives 25.
                return GameManager.GameInstance.CompanyProperties.Employees.Any(x => OperationTools.Compare((int)(x.Stats["tech"].Value + x.Stats["aesthetic"].Value + x.Stats["usability"].Value + x.Stats["marketing"].Value)/4, ammount, checkType));
            case checkvar.motivation:
                // Motivation is truncated to int before the comparison, so 49.9 compares as 49.
                return GameManager.GameInstance.CompanyProperties.Employees.Any(x => OperationTools.Compare((int)x.Motivation.Value, ammount, checkType));
            case checkvar.tech:
                return GameManager.GameInstance.CompanyProperties.Employees.Any(x => OperationTools.Compare((int)x.Stats["tech"].Value, ammount, checkType));
            case checkvar.aesthetic:
                return GameManager.GameInstance.CompanyProperties.Employees.Any(x => OperationTools.Compare((int)x.Stats["aesthetic"].Value, ammount, checkType));
            case checkvar.usability:
                return GameManager.GameInstance.CompanyProperties.Employees.Any(x => OperationTools.Compare((int)x.Stats["usability"].Value, ammount, checkType));
            case checkvar.marketing:
                return GameManager.GameInstance.CompanyProperties.Employees.Any(x => OperationTools.Compare((int)x.Stats["marketing"].Value, ammount, checkType));
            // Any other checkvar value logs a warning and fails the check.
            default:
                Debug.LogWarning(variable + " Not Found returning false");
                return false;

        }
    }
}
