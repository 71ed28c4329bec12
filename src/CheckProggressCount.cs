/*
 * A NodeCanvas condition that picks one game-progress figure by prog and compares it with ammount
 * using checkType. Most cases count an in-progress collection on GameManager.GameInstance. The
 * others count finished records on CompanyProperties or read the company level.
 */
using UnityEngine;
using NodeCanvas.Framework;
using NodeCanvas.Tasks.Actions;
using ParadoxNotion;
using ParadoxNotion.Design;

public class CheckProggressCount : ConditionTask
{

    public proggresstask prog;
    public CompareMethod checkType;
    public int ammount;

    // Called whenever the condition gets checked.
    // You can want to cache boolean to return here.
    protected override bool OnCheck()
    {
        // Case names do not always match the collection they read. The mapping below is what
        // decides which number gets compared.
        switch (prog)
        {
            case proggresstask.research:
                return OperationTools.Compare(GameManager.GameInstance.ResearchOnProgress.Count, ammount, checkType);
            case proggresstask.feature:
                return OperationTools.Compare(GameManager.GameInstance.FeatureOnProgress.Count, ammount, checkType);
            case proggresstask.vacation:
                return OperationTools.Compare(GameManager.GameInstance.VacationOnProgress.Count, ammount, checkType);
            case proggresstask.training:
                return OperationTools.Compare(GameManager.GameInstance.TrainingOnProggress.Count, ammount, checkType);
            case proggresstask.hire:
                return OperationTools.Compare(GameManager.GameInstance.HireOnProggress.Count, ammount, checkType);
            case proggresstask.shop:
                // shop counts furniture the company already owns, not purchases in progress.
                return OperationTools.Compare(GameManager.GameInstance.CompanyProperties.FurnitureList.Count, ammount, checkType);
            case proggresstask.marketing:
                return OperationTools.Compare(GameManager.GameInstance.MarketingOnProggress.Count, ammount, checkType);
            case proggresstask.upgrade:
                // upgrade compares the company level, not a count. So ammount 2 with a
                // greater-or-equal check passes from level 2 upward.
                return OperationTools.Compare(GameManager.GameInstance.CompanyProperties.companylevel, ammount, checkType);
            case proggresstask.featuretool:
                return OperationTools.Compare(GameManager.GameInstance.FeaturetoolTrainingOnProggress.Count, ammount, checkType);
            case proggresstask.contractwork:
                return OperationTools.Compare(GameManager.GameInstance.ContractOnProggress.Count, ammount, checkType);
            // researchdone and contractdone count completed records stored on the company, unlike
            // the OnProgress lists above.
            case proggresstask.researchdone:
                return OperationTools.Compare(GameManager.GameInstance.CompanyProperties.CompanyResearch.Count, ammount, checkType);
            case proggresstask.contractdone:
                return OperationTools.Compare(GameManager.GameInstance.CompanyProperties.Companycontract.Count, ammount, checkType);
            case proggresstask.numberofemployee:
                return OperationTools.Compare(GameManager.GameInstance.CompanyProperties.Employees.Count, ammount, checkType);
            // Unknown values log a warning and fail the check.
            default:
                Debug.LogWarning(prog + " Not Found returning false");
                return false;

        }
    }
}
