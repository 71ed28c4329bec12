/*
 * Shows a magazine review whose text and market share effect depend on two event variables: the
 * stat letter ("t", "u" or "a") and the rating. It picks a random line from the matching array, or
 * a fixed fallback if that array is empty, and moves the market share boost up or down by
 * marketingincrement percent. Market details are captured before and after, and the pair is added
 * to MarketIncrement.
 */
using System;

using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

/// <summary>
/// Magazine review dialog
/// </summary>
public class MagazineDialog : ActionTask {
	
	public string[] TechGood;
	public string[] AestheticGood;
	public string[] UsabilityGood;
	public string[] TechBad;
	public string[] AestheticBad;
	public string[] UsabilityBad;
	public eventname EventName;
	public textreplace[] replace;
	public int marketingincrement;
	public int sound;
	public string Title="Event";
	protected override void OnExecute() {
		string m=string.Empty;
		// Index 1 holds the stat letter and index 2 holds the rating.
		string stats = GameManager.Instance.getvar(EventName,1);
		string ratetype = GameManager.Instance.getvar(EventName,2);
		// This is captured before the switch changes the boost, so the recorded pair covers the
		// change.
		marketincrement[] oldvalue = GameManager.Instance.getallmarketingdetail();
		// Any other stat value leaves m empty and the boost unchanged, but an empty message is
		// still shown and an increment still recorded.
		switch(stats){
			case "t":
				// Any rating other than "bad", including null, counts as good.
				if(ratetype=="bad"){
					if(TechBad.Length>0){
						m=TechBad[UnityEngine.Random.Range(0,TechBad.Length)];
					}else{
						m="Tech bad";
					}
					// The int is negated before dividing by 100f, so a marketingincrement of 5
					// gives -0.05.
					GameManager.Instance.addboostcompanymarketshare(-marketingincrement/100f,0);
				}else{
					if(TechGood.Length>0){
						m=TechGood[UnityEngine.Random.Range(0,TechGood.Length)];
					}else{
						m="Tech good";
					}
					GameManager.Instance.addboostcompanymarketshare((marketingincrement/100f),0);
				}
				break;
			case "u":
				if(ratetype=="bad"){
					if(UsabilityBad.Length>0){
						m=UsabilityBad[UnityEngine.Random.Range(0,UsabilityBad.Length)];
					}else{
						m="Usability bad";
					}
					GameManager.Instance.addboostcompanymarketshare(-marketingincrement/100f,0);
				}else{
					if(UsabilityGood.Length>0){
						m=UsabilityGood[UnityEngine.Random.Range(0,UsabilityGood.Length)];
					}else{
						m="Usability good";
					}
					GameManager.Instance.addboostcompanymarketshare(marketingincrement/100f,0);
				}
				break;
			case "a":
				if(ratetype=="bad"){
					if(AestheticBad.Length>0){
						m=AestheticBad[UnityEngine.Random.Range(0,AestheticBad.Length)];
					}else{
						m="Aesthetic bad";
					}
					GameManager.Instance.addboostcompanymarketshare(-marketingincrement/100f,0);
				}else{
					if(AestheticGood.Length>0){
						m=AestheticGood[UnityEngine.Random.Range(0,AestheticGood.Length)];
					}else{
						m="Aesthetic good";
					}
					GameManager.Instance.addboostcompanymarketshare(marketingincrement/100f,0);
				}
				break;
		}
		// Tags are converted before the event replacements, so the substituted values are not
		// tag-converted.
		m = TagConverter.TagConvert(m);
		// The check short-circuits, so replace is only read when an event is set.
		if(EventName!=eventname.none && replace.Length>0){
			foreach (textreplace rep in replace) {
				m=m.Replace(rep.texttag,GameManager.Instance.getvar(EventName,rep.replacevar));
			}
		}
		Debug.Log("Message Box : "+m);
		// The message goes out with priority 0, no image, no choices and no event.
		GameManager.Instance.ShowMessage(m,Title,sound,0,null,null,null,eventname.none);
		GameManager.GameInstance.MarketIncrement.Add(new MarketIncrementProggress(oldvalue,GameManager.Instance.getallmarketingdetail()));
		base.OnExecute();
		EndAction(true);
	}
}
