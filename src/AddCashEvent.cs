/*
 * Task that grants cash equal to a randomly jittered percentage of the company income.
 */
using System;

using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

public class AddCashEvent : ActionTask {
	
	public float cashpecentage;
	public int cashoffset;
	private float rand;
	protected override void OnExecute() {
		// The float Range picks from cashpecentage ± cashoffset, e.g. 10 ± 2 with income 5000
		// yields 400 to 600.
		rand=UnityEngine.Random.Range(cashpecentage-cashoffset,cashpecentage+cashoffset);
		// The log shows the base percentage, not the drawn one.
		Debug.Log("add cash : "+cashpecentage+" "+rand+" "+GameManager.Instance.getcompanyincome()*cashpecentage/100);
		GameManager.Instance.Addcash(GameManager.Instance.getcompanyincome()*rand/100);
		base.OnExecute();
		EndAction(true);
	}
}
