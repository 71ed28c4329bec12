using UnityEngine;
using NodeCanvas.Framework;
using NodeCanvas.Tasks.Actions;
using ParadoxNotion;
using ParadoxNotion.Design;

[Category("> Employee Task")]
public class checkemployestats : ConditionTask
{
    public stats stat;

    /// <summary>Optional: Called whenever the condition gets checked.
    /// You can want to cache boolean to return here.</summary>
    protected override bool OnCheck()
    {
        // True only when the employee status matches the selected stat exactly.
        return agent.GetComponent<EmployeeBehavior>().status == stat;
    }

}
