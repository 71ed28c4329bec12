using UnityEngine;
using NodeCanvas.Framework;
using NodeCanvas.Tasks.Actions;
using ParadoxNotion;
using ParadoxNotion.Design;

/// <summary>
/// Compares the number of company contracts with ammount; an empty list counts as 0.
/// </summary>
public class CheckcontractCount : ConditionTask
{

    public int ammount;
    public CompareMethod checkType;

    // Called whenever the condition gets checked.
    // You can want to cache boolean to return here.
    protected override bool OnCheck()
    {


        return OperationTools.Compare(GameManager.GameInstance.CompanyProperties.Companycontract.Count, ammount, checkType);

    }
}
