/*
 * Defines marketing data, where each Marketing has variants and each variant has per-demographic
 * scopes. MarketingResult records the campaign, variant, region, score and start date, and turns
 * them into a per-demographic factor using DataStore.Instance.MarketingList.
 */
using UnityEngine;

[System.Serializable]
public class Marketing   {
	public string name;
	public float dailyCost;
	public float marketingEffect;
	public float marketingValue;
	public Sprite spriteImage;
	public float minCompanyValue;
	public float difficulty;
	public int recommendedemployee;
	public float developmentcost;
	public int developmenttime;
	public marketingvariant[] variant;
	[TextArea]
	public string description;

}

[System.Serializable]
public class marketingvariant
{
	public string name;
	[TextArea]
	public string desc;
	public marketingscope[] scope;
}

[System.Serializable]
public class marketingscope
{

	public demographic demo;
	[Range(0,100)]
	public float modifier;
}

[System.Serializable]
public class MarketingResult
{
	public int marketingindex;
	public float score;
	public int marketingvariant;
	public int region;
	public System.DateTime marketingbegin;

	public MarketingResult(int MarketingIndex=0,int marketingvariant=0,int region=0,float score = 0)
	{
		marketingindex = MarketingIndex;
		this.marketingvariant=marketingvariant;
		this.region = region;
		this.score = score;
		// The start comes from GameManager.Instance.Date, so GameManager must exist whenever a
		// result is created.
		marketingbegin = GameManager.Instance.Date;
	}
	public MarketingResult(MarketingProggress mp,float score = 0)
	{
		marketingindex = mp.Marketingindex;
		this.marketingvariant=mp.Variant;
		this.region = mp.Region;
		this.score = score;
		marketingbegin = GameManager.Instance.Date;
	}
	
	/// <summary>
	/// Finds the scope whose demo matches and returns modifier × score × marketingEffect. Modifier
	/// 50, score 2 and effect 0.5 give 50. An out-of-range variant or an unmatched demo returns 1.
	/// </summary>
	public float getmarketingdemographic(demographic demo)
	{
		if(DataStore.Instance.MarketingList [marketingindex].variant.Length>this.marketingvariant)
		{
		foreach (marketingscope ms in DataStore.Instance.MarketingList[marketingindex].variant[this.marketingvariant].scope) {
				if(ms.demo == demo)
				{
					return ms.modifier*score*DataStore.Instance.MarketingList[marketingindex].marketingEffect;
				}
			}
		}

		return 1;
	}

	/// <summary>
	/// Indexes scope by position instead of by demo value, and divides by 1000, so the same 50, 2
	/// and 0.5 give 0.05. An out-of-range variant returns 1, and an out-of-range demo index throws.
	/// </summary>
	public float getmarketingdemographic(int demo)
	{

		if(DataStore.Instance.MarketingList [marketingindex].variant.Length>this.marketingvariant)
		{
			return DataStore.Instance.MarketingList[marketingindex].variant[this.marketingvariant].scope[demo].modifier*score*DataStore.Instance.MarketingList [marketingindex].marketingEffect/1000;
		}
		
		return 1;
	}
}
