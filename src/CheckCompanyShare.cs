using UnityEngine;
using NodeCanvas.Framework;
using NodeCanvas.Tasks.Actions;
using ParadoxNotion;
using ParadoxNotion.Design;


public class CheckCompanyShare : ConditionTask
{
    public float ammount;
    public CompareMethod checkType;

    // Called whenever the condition gets checked.
    // You can want to cache boolean to return here.
    protected override bool OnCheck()
    {
        // The share at index 0 is scaled by 100, so 0.25 compares as 25.
        return OperationTools.Compare(GameManager.Instance.currentmarketshare[0] * 100, ammount, checkType, 0.2f);
    }
}
