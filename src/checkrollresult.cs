using UnityEngine;
using NodeCanvas.Framework;
using NodeCanvas.Tasks.Actions;
using ParadoxNotion;
using ParadoxNotion.Design;

public class checkrollresult : ConditionTask
{

    // Called whenever the condition gets checked.
    // You can want to cache boolean to return here.
    protected override bool OnCheck()
    {
        // Returns whatever roll result was stored last.
        return GameManager.Instance.Rollresult;
    }
}
