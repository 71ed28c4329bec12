/*
 * Serializable design data for one feature: three BarAnswer targets, Difficulty, cost, per-user
 * income and maintenance, development time, and int and string requirement and follow-on arrays
 * that start empty. FeatureResult looks up the Feature with its ID and scales its results by
 * Difficulty, the matching BarAnswer and the per-user amounts. The parameterless constructor sets
 * the range-limited fields to 1 and leaves money fields at 0.
 */
using UnityEngine;

[System.Serializable]
public class Feature{
	public string Name;
	public int FeatureID;
	public int FeatureAdvancement;
	[Range(1,10)]
	public int BarAnswerT;
	[Range(1,10)]
	public int BarAnswerU;
	[Range(1,10)]
	public int BarAnswerA;
	public int RecommendedEmployee;
	[Range(1,10)]
	public float Difficulty;
	public float Cost;
	public float MaintenenceCostPerUserPerMonth;
	public float IncomePerUserPerMonth;
	public int developmentTime;
	public float userIncrement;
	public featurecategory category;

	public int[] featureRequirements = new int[]{};

	public bool generateincome;
	public string[] researchRequirement =new string[]{};
	public int[] nextFeature = new int[]{};
	public string[] nextResearch = new string[]{};

	[TextArea]
	public string description;

	public bool[] patent = new bool[]{false,false,false,false,false};



	public Feature(){
		Name="new feature";
		FeatureID =0;
		BarAnswerA=1;
		BarAnswerT=1;
		BarAnswerU=1;
		RecommendedEmployee=1;
		Difficulty=1;
		developmentTime=30;
		patent=new bool[]{false,false,false,false,false};
		category = featurecategory.generic;
	}
	/// <summary>
	/// Copies every field, but arrays are assigned by reference, so the copy shares patent,
	/// featureRequirements and the other arrays with its source, and an element change in one shows
	/// in both.
	/// </summary>
	public Feature (Feature copy){
		Name = copy.Name;
		FeatureAdvancement = copy.FeatureAdvancement;
		FeatureID = copy.FeatureID;
		patent = copy.patent;
		category = copy.category;
		BarAnswerT = copy.BarAnswerT;
		BarAnswerU = copy.BarAnswerU;
		BarAnswerA = copy.BarAnswerA;
		generateincome = copy.generateincome;
		RecommendedEmployee = copy.RecommendedEmployee;
		Difficulty = copy.Difficulty;
		Cost = copy.Cost;
		MaintenenceCostPerUserPerMonth = copy.MaintenenceCostPerUserPerMonth;
		IncomePerUserPerMonth = copy.IncomePerUserPerMonth;
		developmentTime = copy.developmentTime;
		featureRequirements = copy.featureRequirements;
		researchRequirement = copy.researchRequirement;
		nextFeature = copy.nextFeature;
		nextResearch = copy.nextResearch;
		userIncrement = copy.userIncrement;
		patent =copy.patent;
		category= copy.category;
		description =copy.description;
	}
}
