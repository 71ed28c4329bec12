/*
 * Builds a competitor from the DataStore entry at index and seeds it with the story's default
 * feature and featureammount features.
 */
using System;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

/// <summary>
/// Add Competitor
/// </summary>
public class AddCompetitorIndex : ActionTask {
	public int index;
	public int featureammount;
	
	protected override void OnExecute() {
		// A negative or too-large index adds nothing, but the action still ends successfully.
		if(index>=0 && index<DataStore.Instance.competitordata.Count){
			Competitor comp=new Competitor(DataStore.Instance.competitordata[index]);
			comp.addavailablefeature(GameManager.Instance.CurrentStory.Defaultfeature);
			comp.addfeature(featureammount);
			GameManager.Instance.addCompetitor(comp);
		}
		base.OnExecute();
		EndAction(true);
	}
}
