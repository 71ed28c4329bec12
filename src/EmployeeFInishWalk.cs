using UnityEngine;
using NodeCanvas.Framework;
using NodeCanvas.Tasks.Actions;
using ParadoxNotion;
using ParadoxNotion.Design;


//This is an Condition task. Check for conditions and return success or failure. Actions are good to go with conditiontask for special cases.
//The attribute defines the category. Try to use an existent one, or create a new by using "/" for sub categories.
//You can also add another category on top of the class, for all tasks of this file.
[Category("> Employee Task")]
public class EmployeeFInishWalk : ConditionTask
{
    /// <summary>Called whenever the condition gets checked.
    /// Return whether the employee has finished walking.</summary>

    protected override bool OnCheck() {

		// The agent must carry an EmployeeBehavior component, or this line throws.
		return agent.GetComponent<EmployeeBehavior>().finishwalk();
    }

}
