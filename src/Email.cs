/*
 * Two tasks that send an email whose message is tag-converted and whose subject is left as is.
 * CustomEmail takes the sender's name, address and picture from its fields, while Email looks them
 * up as an NPC by name.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

public class CustomEmail : ActionTask {

	public string Sendername;
	public string Senderaddress;
	public string Subject;
	public string Message;
	public Sprite pic;
	/// <summary>
	/// By default this holds a single null entry, and it is passed on as is.
	/// </summary>
	public string[] response=new string[1];
	protected override void OnExecute() {
		Debug.Log("Email :"+Sendername+"|"+Subject+"|"+Message);
		GameManager.Instance.SendEmail(Sendername,pic,Senderaddress,response,Subject,TagConverter.TagConvert(Message));
		base.OnExecute();
		EndAction(true);
	}
}
public class Email : ActionTask {

	public string Sendername;
	public string Subject;
	public string Message;
	public string[] response=new string[1];
	protected override void OnExecute() {
		// The lookup result is dereferenced directly, so Sendername must name an NPC known to
		// DataStore.
		NPCData npc = DataStore.Instance.getnpc(Sendername);
		Debug.Log("Email :"+Sendername+"|"+Subject+"|"+Message);
		GameManager.Instance.SendEmail(npc.NPCName,npc.NPCSprite,npc.NPCEmail,response,Subject,TagConverter.TagConvert(Message));
		base.OnExecute();
		EndAction(true);
	}
}
