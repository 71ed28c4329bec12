/*
 * Task that scales every employee's motivation by a random percentage.
 */
using System;

using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

public class AddMotivation : ActionTask {
	public float motivationprecentage;
	public int offset;
	protected override void OnExecute() {
		foreach (Employee e in GameManager.GameInstance.CompanyProperties.Employees) {
			// The value is multiplied, not added to, and each employee draws its own factor: 10 ±
			// 5 gives a factor between 1.05 and 1.15.
			e.Motivation.Value*=(100f+UnityEngine.Random.Range(motivationprecentage-offset,motivationprecentage+offset))/100f;
		}
		base.OnExecute();
		EndAction(true);
	}
}
