/*
 * Builds a competitor from the inspector values, makes the current story's default feature
 * available to it, calls addfeature with featureammount and registers it with addCompetitor.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

/// <summary>
/// Add Competitor
/// </summary>
public class AddCompetitor : ActionTask {
	public string CEOName="Huba";
	public string CompanyName="Huba and Friends Company";
	public float techscorerate=7;
	public float usabilityscorerate=7;
	public float aestheticscorerate=7;
	public float featurescoreoffset=1;
	public float marketingpoint=1;
	public int featuredelayrate=10;
	public int featuredelayoffset=1;
	public int featureammount=1;
	public int actionprobability=80;
	
	protected override void OnExecute() {
		// The arguments follow the constructor's order, so marketingpoint comes after the feature
		// delay values rather than in field order.
		Competitor comp=new Competitor(CompanyName,CEOName,techscorerate,usabilityscorerate,aestheticscorerate,featurescoreoffset,featuredelayrate,featuredelayoffset,marketingpoint,actionprobability);
		comp.addavailablefeature(GameManager.Instance.CurrentStory.Defaultfeature);
		comp.addfeature(featureammount);
		GameManager.Instance.addCompetitor(comp);
		base.OnExecute();
		EndAction(true);
	}
}
