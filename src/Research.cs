/*
 * Data for one research item: requirements, nextFeature and nextResearch lists, time, a stat type
 * and value, cost, description, a Paten flag and an unlockable UIName.
 */
using UnityEngine;

[System.Serializable]
public class Research {
	
	public string name;
	
	public int recommendedEmployee;
	
	public string[] researchRequirement;
	
	public string[] featureRequirement;

	public int[] nextFeature = new int[]{};

	public string[] nextResearch = new string[]{};
	
	public int researchTime;
	
	public string statType;
	
	public int statValue;

	public int _cost;

	[TextArea]
	public string description;

	/// <summary>
	/// Private and without SerializeField, so Unity does not serialize it. Only Paten and the copy
	/// constructor carry its value.
	/// </summary>
	private bool _paten;

	public UIName unlockable = UIName.none;
	
	public Research(){}

	/// <summary>
	/// Copies every field. The array fields are assigned by reference, so the copy and its source
	/// share researchRequirement, featureRequirement, nextFeature and nextResearch.
	/// </summary>
	public Research(Research copy)
	{
		Name = copy.Name;
		RecommendedEmployee = copy.RecommendedEmployee;
		ResearchRequirement = copy.ResearchRequirement;
		featureRequirement = copy.featureRequirement;
		nextFeature = copy.nextFeature;
		nextResearch = copy.nextResearch;
		researchTime = copy.researchTime;
		statType = copy.statType;
		statValue = copy.statValue;
		_cost = copy._cost;
		Description = copy.Description;
		Paten = copy.Paten;
		unlockable = copy.unlockable;
	}

	public string Description {
		get {
			return description;
		}
		set {
			description = value;
		}
	}

	public string Name
	{
		get { return name; }
		set { name = value; }
	}
	public int RecommendedEmployee
	{
		get { return recommendedEmployee; }
		set { recommendedEmployee = value; }
	}
	public string[] ResearchRequirement
	{
		get { return researchRequirement; }
		set { researchRequirement = value; }
	}

		public bool Paten {
				get {
						return _paten;
				}
				set {
						_paten = value;
				}
		}
}
