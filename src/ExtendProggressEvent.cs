/*
 * Task that passes the configured integer percentage to extendproggress, then ends the action
 * successfully.
 */
using System;

using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

/// <summary>
/// Extend Progress
/// </summary>
public class ExtendProggressEvent : ActionTask {
	public eventname EventName;
	public int percentage;
	protected override void OnExecute() {
		GameManager.Instance.extendproggress(percentage);
		base.OnExecute();
		EndAction(true);
	}
}
