using UnityEngine;
using NodeCanvas.Framework;
using NodeCanvas.Tasks.Actions;
using ParadoxNotion;
using ParadoxNotion.Design;

[Category("> Employee Task")]
//this script detect if employee is on the way to work
public class isgotoWork : ConditionTask
{

    /// <summary>Optional: Called whenever the condition gets checked.
    /// You can want to cache boolean to return here.</summary>
    protected override bool OnCheck() {
		// True only while the route is gowork; every other route returns false.
		return agent.GetComponent<EmployeeBehavior>().Currentroute == routetype.gowork;
    }

}
