/*
 * Holds the state of one play-through: the player's company, competitors, dates, counters and one
 * list per kind of timed activity in progress, all marked Serializable. The first constructor
 * builds a new game from a story index and names, and draws random event dates and country data
 * from GameProperties. The second constructor copies another Game, rebuilding most lists item by
 * item. Market shares are cached lazily: MarketShare and CompanyMarketShare call updateresult only
 * while the cache is null, so updateresult must be called again after shares change. addgraph
 * keeps a rolling window of at most twelve user-graph points.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

[Serializable]
public class Game
{
	private Company _companyProperties;
	/// <summary>
	/// Index into DataStore.Instance.StoryList. CurrentStory resolves it on every read, so it must
	/// stay a valid index for that list.
	/// </summary>
	private int _currentStory = 0;
	private List<Competitor> _competitorList;
	private float _boostUser=0,_totaluser=0;
	private float _userincrement;
	/// <summary>
	/// Cached shares: index 0 is the player's company and index i is CompetitorList[i-1]. Only
	/// updateresult fills it, and the copy constructor does not copy it, so a copy rebuilds it on
	/// its first read.
	/// </summary>
	private float []_marketShare;
	private float []_marketShareBoost;
	private float useroffset=0;
	private float _marketoffset=0;
	private bool disablesave=false;
	private marketincrement[] _marketShareIncrement;
	
	private DateTime _date;
	private DateTime _eventDate;
	private string _playerName;
	private int _gameovercount;
	private bool _gameover=false;
	private List<string> _objective;
	private string _eventdata = "";
	private bool _cleared = false;

	private int _trainingcount = 0,_vacationcount=0;
	/// <summary>
	/// Starting cash given to the new Company by the first constructor.
	/// </summary>
	private double defaultcash = 4000;

	private float maximumUser = 0;
	private List<graphnode> usergraph;

	private multiplier multi;

	private Dictionary<eventname,int> _eventresponse = new Dictionary<eventname, int>();

	private List<VacationProggress> _vacationOnProgress = new List<VacationProggress>();
	private List<TrainingProggress> _trainingOnProggress = new List<TrainingProggress>();
	private List<FeatureProggress> _featureOnProgress = new List<FeatureProggress> ();
	private List<ContractProggress> _contractOnProggress = new List<ContractProggress>();
	private List<ResearchProggress> _researchOnProgress = new List<ResearchProggress>();
	private List<HireProggress> _hireonProggress = new List<HireProggress>();
	private List<MarketingProggress> _marketingOnProggress = new List<MarketingProggress>();
	private List<FeatureToolTrainingProggress> _featuretoolTrainingOnProggress = new List<FeatureToolTrainingProggress> ();
	private List<MarketIncrementProggress> _marketproggress = new List<MarketIncrementProggress> ();
	private List<UserIncrementProggress> _userproggress = new List<UserIncrementProggress> ();
	private List<eventproggress> _eventproggress = new List<eventproggress> ();
	private List<eventsavehelper> _eventsave = new List<eventsavehelper> ();
	
	private List<DateTime> _genericeventdate = new List<DateTime>();
	private List<Contract> _availablecontract = new List<Contract>();
	private List<eventname> _lastgenericevent = new List<eventname>();

	private bool _tutorial = true;

	/// <summary>
	/// The first constructor replaces this five-slot array with GameProperties' randomized country
	/// data.
	/// </summary>
	private countryproperties[] _country = new countryproperties[5];

	private string playerID;


	/// <summary>
	/// Builds a fresh game. _currentStory is set first because the Company initializer reads
	/// CurrentStory.Defaultfeature, and PlayerName is set before CreateCEO because the CEO takes
	/// that name. Nine Eventsave entries start false, the user graph is seeded with zero points,
	/// and Tutorial ends false although its field initializer is true.
	/// </summary>
	public Game(string playername = "DefaultPlayerName",string companyname = "DefaultCompany",string companydesc = "",int storyindex = 0)
	{

		_currentStory = storyindex;

		CompanyProperties = new Company(){Cash = defaultcash,CompanyName=companyname,CompanyProfile=companydesc,AvailableFeatures=new List<int>{CurrentStory.Defaultfeature}};

		PlayerID = GetUniqueID ();
		
		CompetitorList = new List<Competitor> ();
		
		BoostUser=0;
		Totaluser = 0;

		multi = new multiplier ();
		MarketShareBoost = new float[]{0};
		disablesave = false;
		
		VacationOnProgress = new List<VacationProggress>();
		TrainingOnProggress = new List<TrainingProggress>();
		FeatureOnProgress = new List<FeatureProggress>();
		ContractOnProggress = new List<ContractProggress>();
		ResearchOnProgress = new List<ResearchProggress>();
		_hireonProggress = new List<HireProggress>();
		MarketingOnProggress = new List<MarketingProggress>();
		FeaturetoolTrainingOnProggress = new List<FeatureToolTrainingProggress>();
		MarketIncrement = new List<MarketIncrementProggress>();
		Userproggress = new List<UserIncrementProggress> ();
		Eventproggress = new List<eventproggress> ();
		Eventsave = new List<eventsavehelper> ();
		Eventsave.Add (new eventsavehelper(UIName.Training,false));
		Eventsave.Add (new eventsavehelper(UIName.Vacation,false));
		Eventsave.Add (new eventsavehelper(UIName.patent,false));
		Eventsave.Add (new eventsavehelper(UIName.upgradeoffice,false));
		Eventsave.Add (new eventsavehelper(UIName.Shop,false));
		Eventsave.Add (new eventsavehelper(UIName.Research,false));
		Eventsave.Add (new eventsavehelper(UIName.Hire,false));
		Eventsave.Add (new eventsavehelper(UIName.Marketing,false));
		Eventsave.Add (new eventsavehelper(UIName.MarketShare,false));
		
		GenericEventdate = new List<DateTime>();
		Availablecontract = new List<Contract>();
		Gameover = false;


		// Adds one GenericEventdate entry for each date that GameProperties draws.
		foreach (var item in GameProperties.Instance.getrandomgenericevent ()) {
						GenericEventdate.Add(item);		
				}
		
		// Date and EventDate both begin at the default DateTime value.
		Date = new DateTime ();
		BoostCompanyMarketShare = 0;
		PlayerName = playername;
		Objective = new List<string> ();
		
		CompanyProperties.Employees.Add (CreateCEO ());
		
		Gameovercount = 0;
		Eventdata = "Init";
		Cleared = false;
		Tutorial = false;
		
		EventDate = new DateTime ();

		Country = GameProperties.Instance.getrandomizecountrypropertis ();

		maximumUser = 0;

		Marketoffset = 0;

		usergraph = new List<graphnode> ();

		Vacationcount = 0;
		Trainingcount = 0;

		// Twelve zero points fill the graph to its cap, so every later addgraph call drops the
		// oldest point.
		for (int i = 0; i < 12; i++) {
			addgraph (0);		
				}
	}

	/// <summary>
	/// Copies another game. The company, competitors, most progress lists, contracts and graph
	/// nodes are rebuilt through their own copy constructors, and the objectives and event
	/// responses go into new collections.
	/// </summary>
	public Game(Game copy)
	{
		_currentStory = DataStore.Instance.StoryList.IndexOf(copy.CurrentStory);
		multi = new multiplier (copy.multi);
		CompetitorList = new List<Competitor>();
		CompanyProperties = new Company(copy.CompanyProperties);
		foreach (var item in copy.CompetitorList)
		{
			CompetitorList.Add(new Competitor(item));
		}
		
		BoostUser = copy.BoostUser;
		Totaluser = copy.Totaluser;

		disablesave = copy.disablesave;
		// The null-conditional keeps a null boost array null. BoostCompanyMarketShare recreates a
		// one-element array the next time it is used.
		MarketShareBoost = (float[])copy.MarketShareBoost?.Clone();
		// Rebuilds every marketincrement and regionincrement and clones each demographyincrement
		// array, so the copy's increments are separate from the source's. Reading
		// copy.MarketShareIncrement first creates the default entry on the source if it was null.
		MarketShareIncrement = copy.MarketShareIncrement.Select(m => new marketincrement { regionincrement = m.regionincrement.Select(r => new regionincrement { demographyincrement = (float[])r.demographyincrement.Clone() }).ToArray() }).ToArray();
		Userincrement = copy.Userincrement;
		Useroffset = copy.Useroffset;
		
		VacationOnProgress = new List<VacationProggress>();
		foreach (var item in copy.VacationOnProgress)
		{
			VacationOnProgress.Add(new VacationProggress(item));
		}
		
		TrainingOnProggress = new List<TrainingProggress>();
		foreach (var item in copy.TrainingOnProggress)
		{
			TrainingOnProggress.Add(new TrainingProggress(item));
		}
		
		FeatureOnProgress = new List<FeatureProggress>();
		foreach (var item in copy.FeatureOnProgress)
		{
			FeatureOnProgress.Add(new FeatureProggress(item));
		}
		
		ContractOnProggress = new List<ContractProggress>();
		foreach (var item in copy.ContractOnProggress)
		{
			ContractOnProggress.Add(new ContractProggress(item));
		}
		
		ResearchOnProgress = new List<ResearchProggress>();
		foreach (var item in copy.ResearchOnProgress)
		{
			ResearchOnProgress.Add(new ResearchProggress(item));
		}

		HireOnProggress = new List<HireProggress> ();
		foreach (var item in copy.HireOnProggress) {
				HireOnProggress.Add(new HireProggress(item));		
				}

		MarketingOnProggress = new List<MarketingProggress>();
		foreach (var item in copy.MarketingOnProggress)
		{
			MarketingOnProggress.Add(new MarketingProggress(item));
		}

		FeaturetoolTrainingOnProggress = new List<FeatureToolTrainingProggress>();
		foreach (var item in copy.FeaturetoolTrainingOnProggress)
		{
			FeaturetoolTrainingOnProggress.Add(new FeatureToolTrainingProggress(item));
		}

		Availablecontract = new List<Contract>();
		foreach (var item in copy.Availablecontract)
		{
			Availablecontract.Add(new Contract(item));
		}

		Lastgenericevent = new List<eventname>();
		foreach (var item in copy.Lastgenericevent)
		{
			Lastgenericevent.Add(item);
		}
		
		// Userproggress, MarketIncrement and Eventproggress items are added as they are, without
		// the per-item copy constructors used for the lists above.
		Userproggress = new List<UserIncrementProggress> ();
		foreach (var item in copy.Userproggress) {
			Userproggress.Add(item);		
				}
		
		MarketIncrement = new List<MarketIncrementProggress> ();
		foreach (var item in copy.MarketIncrement) {
			MarketIncrement.Add(item);		
				}
		
		Eventproggress = new List<eventproggress>();
		foreach (var item in copy.Eventproggress) {
			Eventproggress.Add(item);		
				}
		
		Eventsave = new List<eventsavehelper> ();
		foreach (var item in copy.Eventsave) {
			Eventsave.Add(new eventsavehelper(item.name,item.stat));		
				}
		
		GenericEventdate = new List<DateTime>();
		
		foreach (var item in copy.GenericEventdate) {
			GenericEventdate.Add(item);		
				}

		maximumUser = copy.maximumUser;

		usergraph = new List<graphnode> ();
		foreach (var item in copy.usergraph) {
			usergraph.Add(new graphnode(item));				
				}
		
		Date = copy.Date;
		Gameover = copy.Gameover;
		BoostCompanyMarketShare = copy.BoostCompanyMarketShare;
		PlayerName = copy.PlayerName;
		Objective = new List<string>(copy.Objective);
		Marketoffset = copy.Marketoffset;
		
		Gameovercount = copy.Gameovercount;
		Eventdata = copy.Eventdata;
		Cleared = copy.Cleared;
		EventDate = copy.EventDate;
		Tutorial = copy.Tutorial;
		// Assigns the same array reference, so both games share one Country array, and a change to
		// any slot shows in both.
		Country = copy.Country;

		Vacationcount = copy.Vacationcount;
		Trainingcount = copy.Trainingcount;

		PlayerID = copy.PlayerID;
		// A new dictionary holding the same keys and values, so responses recorded later in either
		// game stay separate.
		Eventresponse = new Dictionary<eventname, int>(copy.Eventresponse);
	}


	public Company CompanyProperties
	{
		get { return _companyProperties; }
		set { _companyProperties = value; }
	}

	public Story CurrentStory
	{
		get { return DataStore.Instance.StoryList[_currentStory]; }
		// List.IndexOf returns -1 for a story that is not in StoryList, and the getter then throws
		// when it indexes.
		set { _currentStory = DataStore.Instance.StoryList.IndexOf(value); }
	}

	public List<Competitor> CompetitorList
	{
		get { return _competitorList; }
		set { _competitorList = value; }
	}

	public float BoostUser
	{
				get { return _boostUser;}
				set { _boostUser=value;}
		}
	public float Totaluser
	{
				get { return _totaluser;}
				set { _totaluser=value;}
		}

	/// <summary>
	/// The player's company share, read from slot 0 of MarketShare. It reflects the cache from the
	/// last updateresult call, not live company data.
	/// </summary>
	public float CompanyMarketShare
	{
		get {
				if(MarketShare == null){updateresult();}
				if(MarketShareBoost==null){MarketShareBoost = new float[]{0};}
			return MarketShare[0];
		}
	
	}

	/// <summary>
	/// Reads and writes slot 0 of MarketShareBoost. If the array is null, as it can be after the
	/// copy constructor, it is first recreated with one zero entry.
	/// </summary>
	public float BoostCompanyMarketShare
	{
				get {if(MarketShareBoost==null){MarketShareBoost = new float[]{0};} return MarketShareBoost[0];}
				set {if(MarketShareBoost==null){MarketShareBoost = new float[]{0};}MarketShareBoost[0]=value;}
		}


	public float[] MarketShare
	{
		get{if(_marketShare==null){updateresult();}return _marketShare;}

	}
	public float[] MarketShareBoost
	{
		get{ return _marketShareBoost;}
		set{_marketShareBoost = value;}
	}

	public List<VacationProggress> VacationOnProgress
	{
		get { return _vacationOnProgress; }
		set { _vacationOnProgress = value; }
	}
	public List<TrainingProggress> TrainingOnProggress
	{
		get { return _trainingOnProggress; }
		set { _trainingOnProggress = value; }
	} 
	public List<FeatureProggress> FeatureOnProgress
	{
		get { return _featureOnProgress; }
		set { _featureOnProgress = value; }
	} 
	public List<ResearchProggress> ResearchOnProgress
	{
		get {return _researchOnProgress; }
		set { _researchOnProgress = value; }
	}
	
	public List<HireProggress> HireOnProggress
	{
		get {return _hireonProggress; }
		set { _hireonProggress = value; }
	}

	public DateTime Date
	{
		get { return _date; }
		set { _date = value; }
	}

	public string PlayerName
	{
		get { return _playerName; }
		set { _playerName = value; }
	}

	public int Gameovercount
	{
		get { return _gameovercount; }
		set { _gameovercount = value; }
	}

	public List<string> Objective
	{
		get { return _objective; }
		set { _objective = value; }
	}

	public string Eventdata
	{
		get { return _eventdata; }
		set { _eventdata = value; }
	}

	public bool Cleared
	{
		get { return _cleared; }
		set { _cleared = value; }
	}

	public DateTime EventDate
	{
		get { return _eventDate; }
		set { _eventDate = value; }
	}

	public marketincrement[] MarketShareIncrement
	{
		// Creates a single default marketincrement when none is stored, so reads never return
		// null.
		get { if(_marketShareIncrement==null){_marketShareIncrement = 	new marketincrement[]{new marketincrement(5,4)};}return _marketShareIncrement; }
		set { _marketShareIncrement = value; }
	}

	public float Userincrement
	{
		get { return _userincrement; }
		set { _userincrement = value; }
	}
	public List<MarketIncrementProggress> MarketIncrement
	{
		get { return _marketproggress; }
		set { _marketproggress = value; }
	}
	public List<UserIncrementProggress> Userproggress
	{
		get { return _userproggress; }
		set { _userproggress = value; }
	}
	public List<eventproggress> Eventproggress
	{
		get { return _eventproggress; }
		set { _eventproggress = value; }
	}
	public List<eventsavehelper> Eventsave
	{
		get { return _eventsave; }
		set { _eventsave = value; }
	}
	public List<DateTime> GenericEventdate
	{
		get { return _genericeventdate; }
		set { _genericeventdate = value; }
	}
	public countryproperties[] Country {
		get{return _country;}
		set{_country = value;}
	}
	public List<MarketingProggress> MarketingOnProggress {
		get{return _marketingOnProggress;}
	

		set{_marketingOnProggress =value;}
	}

	public List<FeatureToolTrainingProggress> FeaturetoolTrainingOnProggress {
		get {
				return _featuretoolTrainingOnProggress;
		}
		set {
				_featuretoolTrainingOnProggress = value;
		}
	}

	public Dictionary<eventname, int> Eventresponse {
		get {
				return _eventresponse;
		}
		set {
			_eventresponse = value;
		}
	}


	public List<ContractProggress> ContractOnProggress {
		get {
			return _contractOnProggress;
		}
		set {
			_contractOnProggress = value;
		}
	}

	public List<Contract> Availablecontract {
		get {
			return _availablecontract;
		}
		set {
			_availablecontract = value;
		}
	}

	public List<eventname> Lastgenericevent {
		get {
			return _lastgenericevent;
		}
		set {
				_lastgenericevent = value;
		}
	}

	public float MaximumUser {
		get {
			return maximumUser;
		}
		set {
				maximumUser = value;
		}
	}

	public List<graphnode> Usergraph {
		get {
			return usergraph;
		}
		set {
			usergraph = value;
		}
	}

	public bool Gameover {
		get {
			return _gameover;
		}
		set {
			_gameover = value;
		}
	}

	public float Useroffset {
		get {
			return useroffset;
		}
		set {
				useroffset = value;
		}
	}

	public float Marketoffset {
		get {
				return _marketoffset;
		}
		set {
				_marketoffset = value;
		}
	}

	public bool Tutorial {
		get {
				return _tutorial;
		}
		set {
				_tutorial = value;
		}
	}

	public string PlayerID {
		get {
			return playerID;
		}
		set {
			playerID = value;
		}
	}

	public multiplier Multi {
		get {
			return multi;
		}
		set {
			multi = value;
		}
	}

	public bool Disablesave {
		get {
			return disablesave;
		}
		set {
			disablesave = value;
		}
	}

	public int Trainingcount {
		get {
				return _trainingcount;
		}
		set {
				_trainingcount = value;
		}
	}

	public int Vacationcount {
		get {
				return _vacationcount;
		}
		set {
				_vacationcount = value;
		}
	}

	#region Method

	/// <summary>
	/// Rebuilds the share cache with one more slot than CompetitorList. For example, three
	/// competitors give a length-4 array: slot 0 comes from CompanyProperties.Marketshare and slots
	/// 1 to 3 come from competitors 0 to 2. With no competitors, the array holds only the company's
	/// share.
	/// </summary>
	public void updateresult()
	{
		_marketShare = new float[CompetitorList.Count + 1];
		_marketShare [0] = CompanyProperties.Marketshare;
		
		for (int i=1; i<_marketShare.Length; i++) {
			_marketShare[i]=CompetitorList[i-1].Marketshare;		
		}
	}

	/// <summary>
	/// Once twelve points are stored, the oldest is dropped first, so the list never grows past
	/// twelve. A value not below the last point is stored rounded, with 1. A lower value is stored
	/// unrounded, with -1. For example, after a 130 point, 130.4 rounds to 130 and is stored as
	/// (130, 1). 100.6 rounds to 101, which is below 130, so it is stored as (100.6, -1). The first
	/// point always gets 1.
	/// </summary>
	public void addgraph(float addusergraph)
	{
				int usermax = Mathf.RoundToInt (addusergraph);
				if (usergraph.Count >= 12) {
						usergraph.RemoveAt (0);
				}
				if (usergraph.Count < 1) {
						usergraph.Add (new graphnode (usermax, 1));
				} else if (usermax >= usergraph [usergraph.Count - 1].graphvalue) {
						usergraph.Add (new graphnode (usermax, 1));
				} else {
						usergraph.Add (new graphnode (addusergraph, -1));
				}
		}

	/// <summary>
	/// Unity's integer Random.Range excludes its upper bound, so tech and usability each come out
	/// as 1 or 2. Aesthetic takes the rest of 5, and marketing is 6 minus 5, always 1. Each stat
	/// then gets 2 added: tech 2 and usability 1 give tech 4, usability 3, aesthetic 4 and
	/// marketing 3.
	/// </summary>
	private Employee CreateCEO()
	{
		Employee CEO = new Employee(PlayerName,"CEO2",new DateTime(),EmployeeTitle.CEO);
		int tech = UnityEngine.Random.Range(1,System.Math.Min(5,3));
		int usability = UnityEngine.Random.Range(1,System.Math.Min(5-tech,3));
		int aesthetic = 5-tech-usability;
		int marketing = 6-tech-usability-aesthetic;
		CEO.Stats["tech"].Value = 2 + tech;
		CEO.Stats["aesthetic"].Value = 2 + aesthetic;
		CEO.Stats["usability"].Value = 2 + usability;
		CEO.Stats["marketing"].Value = 2 + marketing;
		return CEO;
	}

	/// <summary>
	/// Joins the system language, the platform and three uppercase hex parts with dashes: the whole
	/// seconds since the epochStart instant, Time.time in microseconds, and a random number below
	/// one billion. Convert.ToInt32 rounds the seconds and throws OverflowException once they
	/// exceed int.MaxValue.
	/// </summary>
	public string GetUniqueID(){
				System.Random random = new System.Random ();
				DateTime epochStart = new System.DateTime (1970, 1, 1, 8, 0, 0, System.DateTimeKind.Utc);
				double timestamp = (System.DateTime.UtcNow - epochStart).TotalSeconds;
				
				string _uniqueID = Application.systemLanguage + "-" + Application.platform + "-" +
						String.Format ("{0:X}", Convert.ToInt32 (timestamp)) + "-" +
						String.Format ("{0:X}", Convert.ToInt64 (Time.time * 1000000)) + "-" +
						String.Format ("{0:X}", random.Next (1000000000));
				Debug.Log ("Generated Unique ID: " + _uniqueID);
				
				return _uniqueID;
		}

	#endregion
}
