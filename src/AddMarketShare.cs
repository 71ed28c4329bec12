/*
 * Task that raises the company market share boost and records the change in MarketIncrement.
 */
using NodeCanvas.Framework;
using ParadoxNotion.Design;
using UnityEngine;

public class AddMarketShare : ActionTask {
	public float Marketshare;
	
	protected override void OnExecute() {
		Debug.Log("add marketshare : "+Marketshare);
		// This snapshot is taken before the boost so it can be paired with the details read
		// afterwards.
		marketincrement[] oldvalue = GameManager.Instance.getallmarketingdetail();
		// Marketshare is in percent, so 5 becomes 0.05.
		GameManager.Instance.addboostcompanymarketshare(Marketshare/100,0);
		GameManager.GameInstance.MarketIncrement.Add(new MarketIncrementProggress(oldvalue,GameManager.Instance.getallmarketingdetail()));
		base.OnExecute();
		EndAction(true);
	}
}
