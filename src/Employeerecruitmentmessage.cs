/*
 * Shows an Accept/Decline message about the employee stored under "generate", passing that
 * employee and the event to ShowMessage.
 */
using System;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

public class Employeerecruitmentmessage : ActionTask {
	public string[] Message;
	public int priority;
	public Sprite image;
	public eventname ev;
	private string[] choice = {"Accept","Decline"};
	public string tag="[employee]";
	public int sound;
	public string Title="Notification";
	protected override void OnExecute() {
		string m=string.Empty;
		if(Message.Length>0){
			// A random line is chosen; if Message is empty, m stays empty.
			m=Message[UnityEngine.Random.Range(0,Message.Length)];
		}
		// tag must not be empty, because string.Replace throws on an empty search string.
		m=m.Replace(tag,blackboard.GetValue<Employee>("generate").Employeename);
		Debug.Log("Message Box : "+m);
		GameManager.Instance.ShowMessage(m,Title,sound,priority,image,choice,blackboard.GetValue<Employee>("generate"),ev);
		base.OnExecute();
		EndAction(true);
	}
}
