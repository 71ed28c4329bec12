/*
 * Tasks that show a message box through ShowMessage. They differ in whether event variables are
 * substituted into the text, whether choices are offered, and whether the text and image are
 * picked at random. When EventName is none, no event values are filled in, even if replace entries
 * exist. Only the random variant turns $$n$$ markers in its choices into n percent of the company
 * income.
 */
using System;
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

/// <summary>
/// Message box
/// </summary>
public class CustomMessageBox : ActionTask {
	public string Message;
	public Sprite image;
	public int priority;
	public int sound;
	public string Title="Notification";
	protected override void OnExecute() {
		Debug.Log("Message Box : "+Message);
		// Choices and employee are null and no event is attached.
		GameManager.Instance.ShowMessage(Message,Title,sound,priority,image,null,null,eventname.none);
		base.OnExecute();
		EndAction(true);
	}
}

public class CustomEventMessageBox : ActionTask {
	public string Message;
	public int priority;
	public Sprite image;
	public eventname EventName;
	public textreplace[] replace;
	public int sound;
	public string Title="Notification";
	/// <summary>
	/// Replacement fills in a copy of Message, so each run shows the event's current values.
	/// </summary>
	protected override void OnExecute() {
		string m=Message;
		if(EventName!=eventname.none && replace.Length>0){
			foreach (textreplace rep in replace) {
				m=m.Replace(rep.texttag,GameManager.Instance.getvar(EventName,rep.replacevar));
			}
		}
		Debug.Log("Message Box : "+m);
		// EventName is passed on even when it is none.
		GameManager.Instance.ShowMessage(m,Title,sound,priority,image,null,null,EventName);
		base.OnExecute();
		EndAction(true);
	}
}

public class CustomEventRandomMessageBox : ActionTask {
	public string[] Message;
	public int priority;
	public Sprite[] image;
	public eventname EventName;
	public textreplace[] replace;
	public string[] choice;
	private int random;
	/// <summary>
	/// The pattern is non-greedy, so $$15$$ and $$30$$ in one choice match separately rather than
	/// as one span.
	/// </summary>
	private System.Text.RegularExpressions.Regex regex=new System.Text.RegularExpressions.Regex(@"\$\$.*?\$\$");
	private System.Text.RegularExpressions.MatchCollection matches;
	private double parse;
	private Sprite selectedsprite;
	public int sound;
	public string Title="Notification";
	public bool matchmessageindexwithimage=true;
	protected override void OnExecute() {
		string m=string.Empty;
		// This instance field is reset on each run so an earlier pick cannot carry over.
		selectedsprite=null;
		// The draw happens before the length check; with no messages Range(0,0) returns 0 and m
		// stays empty.
		random=UnityEngine.Random.Range(0,Message.Length);
		if(Message.Length>0){
			m=Message[random];
		}
		if(EventName!=eventname.none && replace.Length>0){
			foreach (textreplace rep in replace) {
				m=m.Replace(rep.texttag,GameManager.Instance.getvar(EventName,rep.replacevar));
			}
		}
		// The choices are cloned so the configured array keeps its markers.
		string[] c=(string[])choice.Clone();
		for(int i=0;i<choice.Length;i++){
			// The text inside each marker must parse as a number, or double.Parse throws.
			matches=regex.Matches(c[i]);
			int ml=matches.Count;
			for(int j=0;j<ml;j++){
				// e.g. $$15$$ with income 2000 becomes $300. A copy of the choices is rewritten, so
				// each run uses the current income.
				parse=double.Parse(matches[j].ToString().Replace("$",string.Empty))*GameManager.Instance.getcompanyincome()/100;
				// Math.Round rounds to even by default, so 2.5 becomes 2 and 3.5 becomes 4.
				parse=Math.Round(parse,0);
				c[i]=c[i].Replace(matches[j].ToString(),"$"+parse);
			}
		}
		// With one image it is always used. With several, the image at the message's index is used
		// when the counts match and matching is on; otherwise one is picked at random. With none,
		// the sprite stays null.
		if(image.Length==1){
			selectedsprite=image[0];
		}else if(image.Length>1){
			if(image.Length==Message.Length && matchmessageindexwithimage){
				selectedsprite=image[random];
			}else{
				selectedsprite=image[UnityEngine.Random.Range(0,image.Length)];
			}
		}
		Debug.Log("Message Box : "+m);
		GameManager.Instance.ShowMessage(m,Title,sound,priority,selectedsprite,c,null,EventName);
		base.OnExecute();
		EndAction(true);
	}
}

/// <summary>
/// Message box with choice
/// </summary>
public class CustomMessageBoxWithChoice : ActionTask {
	public string Message;
	public int priority;
	public Sprite image;
	public string[] choice;
	public int sound;
	public string Title="Notification";
	protected override void OnExecute() {
		Debug.Log("Message Box : "+Message);
		// The choices are passed exactly as configured, without the income conversion.
		GameManager.Instance.ShowMessage(Message,Title,sound,priority,image,choice,null,eventname.none);
		base.OnExecute();
		EndAction(true);
	}
}


public class CustomEventMessageBoxWithChoice : ActionTask {
	public string Message;
	public int priority;
	public Sprite image;
	public eventname EventName;
	public textreplace[] replace;
	public string[] choice;
	public int sound;
	public string Title="Notification";
	/// <summary>
	/// Same replacement into a copy of Message as CustomEventMessageBox.
	/// </summary>
	protected override void OnExecute() {
		string m=Message;
		if(EventName!=eventname.none && replace.Length>0){
			foreach (textreplace rep in replace) {
				m=m.Replace(rep.texttag,GameManager.Instance.getvar(EventName,rep.replacevar));
			}
		}
		
		Debug.Log("Message Box : "+m);
		// Choices are passed unchanged here, so $$ markers stay as literal text.
		GameManager.Instance.ShowMessage(m,Title,sound,priority,image,choice,null,EventName);
		base.OnExecute();
		EndAction(true);
	}
}
