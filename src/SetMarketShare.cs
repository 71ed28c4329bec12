/*
 * Sets the boost so that CompanyMarketShare plus the boost equals NewShare percent: NewShare 25
 * with a current share of 0.1 gives a boost of 0.15.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using ParadoxNotion;
using UnityEngine;

public class SetMarketShare : ActionTask
{
    public float NewShare;
    protected override void OnExecute()
    {
        Debug.Log("New Market Share: " + NewShare);
        GameManager.GameInstance.BoostCompanyMarketShare = (NewShare / 100) - GameManager.GameInstance.CompanyMarketShare;

        base.OnExecute();
        EndAction(true);
    }
}
