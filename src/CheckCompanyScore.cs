/*
 * A NodeCanvas condition that compares one company feature figure, chosen by variable, with
 * ammount using checkType. The average cases read CompanyFeatures on every check and need at least
 * one feature. The count case works on an empty list too.
 */
using UnityEngine;
using NodeCanvas.Framework;
using NodeCanvas.Tasks.Actions;
using ParadoxNotion;
using ParadoxNotion.Design;
using System.Linq;


public class CheckCompanyScore : ConditionTask
{
    public companyprop variable;
    public CompareMethod checkType;
    /// <summary>
    /// This is a float so it can be compared against averages. No tolerance argument is passed in
    /// any case below.
    /// </summary>
    public float ammount;

    // Called whenever the condition gets checked.
    // You can want to cache boolean to return here.
    protected override bool OnCheck()
    {
        switch(variable){
        case companyprop.averagescore:
                // LINQ Average throws on an empty sequence, so every averaging case returns false
                // when there are no features, whatever checkType asks.
                if(GameManager.GameInstance.CompanyProperties.CompanyFeatures.Count > 0)
                    return OperationTools.Compare(GameManager.GameInstance.CompanyProperties.CompanyFeatures.Average(x => x.score), ammount, checkType);
            else
                    return false;
            case companyprop.averaget:
                if(GameManager.GameInstance.CompanyProperties.CompanyFeatures.Count > 0)
                    return OperationTools.Compare(GameManager.GameInstance.CompanyProperties.CompanyFeatures.Average(x => x.scoret), ammount, checkType);
                else
                    return false;
            case companyprop.averageu:
                if(GameManager.GameInstance.CompanyProperties.CompanyFeatures.Count > 0)
                    return OperationTools.Compare(GameManager.GameInstance.CompanyProperties.CompanyFeatures.Average(x => x.scoreu), ammount, checkType);
                else
                    return false;
            case companyprop.averagea:
                if(GameManager.GameInstance.CompanyProperties.CompanyFeatures.Count > 0)
                    return OperationTools.Compare(GameManager.GameInstance.CompanyProperties.CompanyFeatures.Average(x => x.scorea), ammount, checkType);
                else
                    return false;
            // The count is compared directly, so with no features it compares 0 with ammount
            // instead of returning false.
            case companyprop.featureammount:
                return OperationTools.Compare(GameManager.GameInstance.CompanyProperties.CompanyFeatures.Count, ammount, checkType);
            // Any other companyprop value logs a warning and fails the condition.
            default:
                Debug.LogWarning(variable + " Not Found returning false");
                return false;
        }
    }
}
