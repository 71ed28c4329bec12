/*
 * Task that lowers a feature score by a random percentage within percentage ± percentageoffset.
 */
using System;

using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

public class DecreaseFeatureScore : ActionTask {
	public bool random;
	public int featureID;
	public float percentage;
	public float percentageoffset;
	protected override void OnExecute() {
		// When random is set, the single-argument overload is used and featureID is not passed.
		if(random)
			GameManager.Instance.Decreasefeature(UnityEngine.Random.Range(percentage-percentageoffset,percentage+percentageoffset));
		else
			GameManager.Instance.Decreasefeature(featureID,UnityEngine.Random.Range(percentage-percentageoffset,percentage+percentageoffset));
		base.OnExecute();
		EndAction(true);
	}
}
