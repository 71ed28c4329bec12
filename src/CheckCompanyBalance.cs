/*
 * A NodeCanvas condition that estimates the company's net result and compares it with ammount
 * using checkType. Income and maintenance come from summed feature values, salaries and rent come
 * from manager calls, and the net is then cut to the part not held by investors.
 */
using UnityEngine;
using System.Linq;
using NodeCanvas.Framework;
using NodeCanvas.Tasks.Actions;
using ParadoxNotion;
using ParadoxNotion.Design;


public class CheckCompanyBalance : ConditionTask
{
	public float ammount;
	public CompareMethod checkType;

	// Called whenever the condition gets checked.
	// You can want to cache boolean to return here.
	protected override bool OnCheck()
	{

		// Each feature's actualincome is summed, then multiplied by 4 and by usertemp. Maintenance
		// on the next line is scaled the same way.
		float income = GameManager.GameInstance.CompanyProperties.CompanyFeatures.Sum(x => x.actualincome) * 4 * GameManager.Instance.usertemp;
		float dailymaintenance = GameManager.GameInstance.CompanyProperties.CompanyFeatures.Sum(x => x.actualmaintenance) * 4 * GameManager.Instance.usertemp;
		float employeeexpenses = GameManager.Instance.payEmployeeSalary ();
		float buildingexpenses = GameManager.GameInstance.CompanyProperties.getrentcost();
		float marketingexpenses = GameManager.GameInstance.CompanyProperties.Companymarketing.Sum(x => DataStore.Instance.MarketingList[x.marketingindex].dailyCost * 30);
		// This is the percent left after summing every investor's share. For example, investors
		// holding 30 leave 70.
		float ownermultiplier = 100 - GameManager.GameInstance.CompanyProperties.Companyinvestor.Sum(x => x.share);
		// The net is scaled by ownermultiplier/100, and 0.2 is passed as the tolerance. For
		// example, a net of 1000 with investor shares of 30 gives 1000*70/100 = 700.
		return OperationTools.Compare(((income - dailymaintenance - employeeexpenses - buildingexpenses) * ownermultiplier)/100, ammount, checkType, 0.2f);
	}
}
