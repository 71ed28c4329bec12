using UnityEngine;
using NodeCanvas.Framework;
using NodeCanvas.Tasks.Actions;
using ParadoxNotion;
using ParadoxNotion.Design;

public class CheckCompanyMoney : ConditionTask
{

    public float ammount;
    public CompareMethod checkType;

    // Called whenever the condition gets checked.
    // You can want to cache boolean to return here.
    protected override bool OnCheck()
    {


        // The 0.2 is passed as the float comparison tolerance for cash.
        return OperationTools.Compare(GameManager.GameInstance.CompanyProperties.Cash, ammount, checkType, 0.2f);

    }
}
