/*
 * Holds the outcome of building one feature: three axis scores, an overall score, and values
 * derived from the matching Feature fetched from DataStore by featureID. Each method that sets
 * scores recomputes Tech, Usability, Aesthetic, actualincome and actualmaintenance with the same
 * formulas, so those fields follow the current scores.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class FeatureResult{
	public int featureID;
	public string customname;
	public List<string> employeeindex;
	public float[] answer;
	public bool[] patent;
	public float scoret;
	public float scoreu;
	public float scorea;

	//Default color-color different between every csfactors
	public float Tech;
	public float Usability;
	public float Aesthetic;


	public float score;
	public float actualincome;
	public float actualmaintenance;

	/// <summary>
	/// Employee names go into a new list, but answer and patent are the same arrays as in temp;
	/// derived values are recomputed from DataStore, not copied.
	/// </summary>
	public FeatureResult(FeatureResult temp) : this(temp.featureID, temp.employeeindex, temp.answer, temp.scoret, temp.scoreu, temp.scorea, temp.score){
		customname = temp.customname;
		patent = temp.patent;
	}

	public FeatureResult(){
	
	}
	public FeatureResult(int id,List<string> em,float[] answer, float scoret, float scoreu, float scorea, float score){
		featureID = id;
		this.answer = answer;
		employeeindex = new List<string>();
		if (em != null) {
			foreach (string item in em) {
				employeeindex.Add (item);
			}
		}
		this.scoret = scoret;
		this.scoreu = scoreu;
		this.scorea = scorea;
		this.score = score;


		Feature target = DataStore.Instance.getFeaturebyID(id);
		// A score of 6 gives 0 and lower scores go negative: scoret 8, Difficulty 2 and BarAnswerT
		// 3 give (8-6)*2*3/4 = 3; income scales with score, so score 5 yields half of
		// IncomePerUserPerMonth.
		Tech =(scoret-6)*target.Difficulty*target.BarAnswerT/4;
		Usability =(scoreu-6)*target.Difficulty*target.BarAnswerU/4;
		Aesthetic =(scorea-6)*target.Difficulty*target.BarAnswerA/4;
		actualincome = target.IncomePerUserPerMonth*score/10;
		actualmaintenance = target.MaintenenceCostPerUserPerMonth;
	}
	public void setscorenypercentage(float percent){
		
		// Scales all four scores by percent/100, so 50 halves them, and repeated calls compound:
		// two calls at 50 leave a quarter.
		scoret *= (percent/100f);
		scoreu *= (percent/100f);
		scorea *= (percent/100f);
		score  *= (percent/100f);
		Feature target = DataStore.Instance.getFeaturebyID(featureID);
		Tech =(scoret-6)*target.Difficulty*target.BarAnswerT/4;
		Usability =(scoreu-6)*target.Difficulty*target.BarAnswerU/4;
		Aesthetic =(scorea-6)*target.Difficulty*target.BarAnswerA/4;
		actualincome = target.IncomePerUserPerMonth*score/10;
		actualmaintenance = target.MaintenenceCostPerUserPerMonth;
	}
	public void copy(List<string> em,float[] answer, float scoret, float scoreu, float scorea, float score){
		this.answer = answer;
		employeeindex = new List<string>();
		if (em != null) {
			foreach (string item in em) {
				employeeindex.Add (item);
			}
		}
		this.scoret = scoret;
		this.scoreu = scoreu;
		this.scorea = scorea;
		this.score = score;
		Feature target = DataStore.Instance.getFeaturebyID(featureID);
		Tech =(scoret-6)*target.Difficulty*target.BarAnswerT/4;
		Usability =(scoreu-6)*target.Difficulty*target.BarAnswerU/4;
		Aesthetic =(scorea-6)*target.Difficulty*target.BarAnswerA/4;
		actualincome = target.IncomePerUserPerMonth*score/10;
		actualmaintenance = target.MaintenenceCostPerUserPerMonth;

	}
}
