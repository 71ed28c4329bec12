/*
 * Data for one story: name, description, starting cash, user numbers, a sprite, and the default
 * feature ID that Game places in a new company's available features.
 */
using UnityEngine;

[System.Serializable]
public class Story {
	
	public string _storyName=string.Empty;

	public int _defaultNumOfUser,_yearlyIncrease;
	
	public float _defaultCash;

	public Sprite _sprite;
	public string _description;

	public int _defaultfeature;
	
	public Story(string name="defaultstory",int defaultfeature=10001)
	{
		StoryName = name;
		Description = "this is story about " + name;
		_defaultfeature = defaultfeature;
	}

	public float DefaultCash
	{
		get { return _defaultCash; }
		set { _defaultCash = value; }
	}

	public string StoryName
	{
		get { return _storyName; }
		set { _storyName = value; }
	}
	public int DefaultNumOfUser
	{
		get { return _defaultNumOfUser; }
		set { _defaultNumOfUser = value; }
	}

	public int YearlyIncrease
	{
		get { return _yearlyIncrease; }
		set { _yearlyIncrease = value; }
	}

	public string Description {
		get {
			return _description;
		}
		set {
			_description = value;
		}
	}

	public Sprite Sprite {
		get {
			return _sprite;
		}
		set {
			_sprite = value;
		}
	}



	/// <summary>
	/// Returns DefaultNumOfUser + YearlyIncrease × year² and ignores marketShare. With 1000 and 50,
	/// year 3 gives 1000 + 450 = 1450.
	/// </summary>
	public int GetCurrentNumberOfUser(float marketShare,int year)
	{
		return (DefaultNumOfUser+YearlyIncrease*year*year);
	}

	public int Defaultfeature {
		get {
			return _defaultfeature;
		}
	}
}
