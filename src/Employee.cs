using UnityEngine;
using System.Collections.Generic;
using System.Linq;

[System.Serializable]
public class Employee
{

	private string _employeename;
	private bool _available = true;

	private string _activity;

	private string _customname; //name changed by player

	private EmployeeTitle _title; //job

	private int _salary; //how much salary does EMployee want per contract

	private FloatWithMax _motivation = new FloatWithMax(100,0,100);

	public string _spriteName;


	List<int> skillslist = new List<int>();

	System.DateTime dateJoined;

	/// <summary>
	/// The default name and sprite name are a single space, not empty. Stats start lazily on first
	/// access.
	/// </summary>
	public Employee(string name = " ",string spritename= " ", System.DateTime datejoin = default(System.DateTime),EmployeeTitle title = EmployeeTitle.None)
	{
		this.Employeename = name;
		_spriteName = spritename;
		this.Title = title;
		this.Activity = "Free";
		this.DateJoined = datejoin;
	}

	public Employee(Employee copy)
	{
		Employeename = copy.Employeename;
		Activity = copy.Activity;
		Available = copy.Available;
		Title = copy.Title;
		Salary = copy.Salary;
		Motivation = copy.Motivation;
		_spriteName = copy._spriteName;
		// Stats and Motivation are assigned by reference, so the copy and the original share those
		// objects. Only the skills list gets a new list.
		this.Stats = copy.Stats;
		this.Skillslist = new List<int> ();

		foreach(int s in copy.Skillslist)
		{
			Skillslist.Add (s);
		}

		this.DateJoined = copy.DateJoined;
	}

	private Dictionary<string,FloatWithMax> _stats;

	/// <summary>
	/// Gets or sets the stats.
	/// </summary>
	/// <value>Its a Dictionary contains stats</value>
	public Dictionary<string,FloatWithMax> Stats{
		// Lazy initialization keeps the skills and the activity set before the first Stats access.
		get{ 
			if (_stats == null) {
				initStats ();
			}
			return _stats;
		}
		set{ _stats = value;}
	}

	/// <summary>
	/// Gets or sets the employeename.
	/// </summary>
	/// <value>The employeename.</value>
	public string Employeename {
		get {
			return Employeename1;
		}
		set {
			Employeename1 = value;
		}
	}

	/// <summary>
	/// Gets or sets the activity.
	/// </summary>
	/// <value>The activity.</value>
	public string Activity {
		get {
			if (_activity != null) {
				return _activity;
			} else {
				return "Free";
			}
		}
		set {
			_activity = value;
		}
	}

	/// <summary>
	/// Gets or sets a value indicating whether this <see cref="Employee"/> is available.
	/// </summary>
	/// <value><c>true</c> if available; otherwise, <c>false</c>.</value>
	public bool Available {
		get {
			return _available;
		}
		set {
			_available = value;
		}
	}

	/// <summary>
	/// Gets or sets the salary.
	/// </summary>
	/// <value>The salary.</value>
	public int Salary {
		get {
			return _salary;
		}
		set {
			_salary = value;
		}
	}

	/// <summary>
	/// Gets or sets the motivation.
	/// </summary>
	/// <value>The motivation.</value>
	public FloatWithMax Motivation {
		get {
			return _motivation;
		}
		set {
			_motivation = value;
		}
	}

	/// <summary>
	/// Gets or sets the sprite.
	/// </summary>
	/// <value>The sprite.</value>
	public Sprite Sprite {
		get{
			return DataStore.Instance.getcharaimage (_spriteName);
		}
		set{
			// Only the texture name is stored; both Sprite and Avatar resolve from it, so setting
			// one changes the other too.
			_spriteName = value.texture.name; 
		}
	} 

	/// <summary>
	/// Gets or sets the avatar.
	/// </summary>
	/// <value>The avatar.</value>
	public Sprite Avatar {
		get{
			return DataStore.Instance.getcharaavatar (_spriteName);
		}
		set{
			_spriteName = value.texture.name; 
		}
	} 


	/// <summary>
	/// Gets or sets the title.
	/// </summary>
	/// <value>The title.</value>
	public EmployeeTitle Title {
		get {
			return _title;
		}
		set {
			_title = value;
		}
	}

	/// <summary>
	/// Gets or sets the skillslist.
	/// </summary>
	/// <value>The skillslist.</value>
	public List<int> Skillslist {
		get {
			return skillslist;
		}
		set {
			skillslist = value;
		}
	}

	public System.DateTime DateJoined {
		get {
			return dateJoined;
		}
		set {
			dateJoined = value;
		}
	}

	public string Employeename1 {
		get {
			return _employeename;
		}
		set {
			_employeename = value;
		}
	}


	/// <summary>
	/// Inits the stats.
	/// </summary>
	void initStats()
	{
		Skillslist = Skillslist ?? new List<int> ();
		_stats = new Dictionary<string, FloatWithMax> ();
		_stats.Add ("tech", new FloatWithMax(9f,0f,50));
		_stats.Add ("aesthetic", new FloatWithMax(9f,0f,50));
		_stats.Add ("usability", new FloatWithMax(9f,0f,50));
		_stats.Add ("marketing", new FloatWithMax(9f,0f,50));
		_activity = _activity ?? "Free";
	}


	public void resetmotivation()
	{
		_motivation.Value = _motivation.Max;
	}

	/// <summary>
	/// Calculates the total stats.
	/// </summary>
	/// <returns>The totalstats.</returns>
	public float gettotalstats()
	{
		// With the default stats this sums to 36, since each of the four stats starts at 9.
		return Stats.Sum (x => x.Value.Value);
	}

	/// <summary>
	/// Gets the expectedsalary.
	/// </summary>
	/// <returns>The expectedsalary.</returns>
	public float getexpectedsalary()
	{
		// With the default stats: 36 * 20 = 720.
		return gettotalstats () * 20;
	}

	/// <summary>
	/// Gets the efficiency.
	/// </summary>
	/// <returns>The efficiency.</returns>
	public float geteffeiciency()
	{
		// Returns 0 when Max is 0 or below, so the division never happens on a zero Max.
		return Motivation.Max>0?Motivation.Value/Motivation.Max:0;
	}

	/// <summary>
	/// Gets the salarymultiplier.
	/// </summary>
	/// <returns>The salarymultiplier.</returns>
	public float getsalarymultiplier()
	{
		if (Title == EmployeeTitle.None) {
			// Integer Salary becomes float in the division, so the ratio is exact. Salary 360
			// against an expected 720 gives 0.5. A total-stats sum of 0 makes the division
			// infinite, and the clamp then returns 2. Any employee with a title always gets 1.5.
			return Mathf.Clamp (Salary / getexpectedsalary (), 0.1f, 2);
		} else {
			return 1.5f;
		}
	}

	/// <summary>
	/// Get how many feature tool needed by feature with featuretoolcategory of total skills in Skillslist
	/// </summary>
	/// <returns>The count.</returns>
	/// <param name="ft">Ft.</param>
	public int getfeaturetoolcount(FeatureToolCategory ft)
	{
			int counter = 0;
			foreach (int a in Skillslist) {

					// Each skill entry is used as an index into DataStore.FeatureTool and must be
					// in range.
					if (DataStore.Instance.FeatureTool [a].Category == ft) {
						counter++;
					}
			}
			return counter ;
	}



}
