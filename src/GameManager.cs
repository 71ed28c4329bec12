using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using NodeCanvas.StateMachines;
using Newtonsoft.Json;

/// <summary>
/// The game's central singleton, kept across scenes: runs the day clock, the economy, users and market
/// shares, sets up and tears down the office scenes, and relays to the HUD when there is one.
/// </summary>
public class GameManager : MonoBehaviour {
	public enum gamestate { title, play, gameover }

	public static GameManager Instance { get; private set; }
	/// <summary>The live current save (not a copy), so SaveLoad.Save writes what the game changed.</summary>
	public static Game GameInstance { get { return SaveLoad.getcurrentgame; } }
	public static Setting GameSetting { get { return SaveLoad.gameSetting; } }

	#region INSPECTOR
	public GameObject employeeprefab;	// employee object cloned once per employee (EmployeeBehavior, ReSkinAnimation, Animator, splineMove, child "Beam"); keep it inactive and alive across scenes
	public Transform SpawnPoint;		// office beam-in point (child 0 is the beam target); per scene, found by name "SpawnPoint" when unset
	public FSMOwner fsmtest;			// the office's story FSM; per scene, found on the object named "Story" when unset
	public EventList eventlist;			// the office's event lists; per scene, found with FindObjectOfType when unset
	public AudioSource bgmSource;		// music source (playlist)
	public AudioSource sfxSource;		// sound effect source (one-shots)
	public AudioClip[] songs;			// music playlist
	public AudioClip[] sfx;				// sound effects, indexed by (int)soundtype
	#endregion

	#region STATE
	public gamestate state = gamestate.title;
	public double cashtemp;				// displayed cash, caught up by the HUD cash pop-up
	public double valuetemp;			// displayed company value
	public float usertemp;				// displayed active users
	public bool IsPaused;
	public bool dialog;					// true while a dialogue holds the screen
	public int Lampcount;
	public Vector2 Camspeedvec;
	public bool Rollresult;
	public string eventlisttemp = string.Empty;
	public UIHUD UiHUD;
	float[] _marketshare = new float[1];
	marketincrement[] _cellshares = new marketincrement[0];
	float dayclock;
	DateTime lastcashdate;
	int currentsong, datacount;
	bool musicstopped, musicpaused;
	FurnitureManager furnituremanager;
	Dictionary<string, EmployeeBehavior> employeeobjects = new Dictionary<string, EmployeeBehavior>();
	#endregion

	#region PROPERTIES
	public DateTime Date { get { return GameInstance.Date; } }
	public Story CurrentStory { get { return GameInstance.CurrentStory; } }
	public string CompanyName { get { return GameInstance.CompanyProperties.CompanyName; } }
	/// <summary>Player's share of the story's market plus the users the owned features bring, before boosts.</summary>
	public float ActualUser { get { return CurrentStory.GetCurrentNumberOfUser(currentmarketshare[0], Date.Year) * currentmarketshare[0] + GameInstance.CompanyProperties.CompanyFeatures.Sum(x => DataStore.Instance.getFeaturebyID(x.featureID).userIncrement); } }
	/// <summary>Shown share per company (player first), smoothing and boosts included; a new array on each change.</summary>
	public float[] currentmarketshare { get { if (_marketshare.Length != GameInstance.CompetitorList.Count + 1) computeshares(); return _marketshare; } }
	#endregion

	#region MONO BEHAVIOR
	void Awake() {
		if (Instance != null && Instance != this) { Destroy(gameObject); return; }
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	// DataStore and GameProperties are awake by now, which new Game needs.
	void Start() {
		if (Instance != this) return;
		SaveLoad.Load();
		while (SaveLoad.savedGames.Count < 3) SaveLoad.savedGames.Add(new Game("DefaultPlayerName", "DefaultCompany", string.Empty, 0));
		applyvolume();
		if (songs != null && songs.Length > 0) playsong(GameProperties.Instance.defaultsongfindex < 0 ? UnityEngine.Random.Range(0, songs.Length) : GameProperties.Instance.defaultsongfindex);
		enterscene();
	}

	void OnLevelWasLoaded(int level) {
		if (Instance == this) enterscene();
	}

	/// <summary>One game day per daypersecond seconds of scaled time, so windows that zero timeScale freeze it.</summary>
	void Update() {
		if (bgmSource != null && songs != null && songs.Length > 0 && !bgmSource.isPlaying && !musicpaused && !musicstopped) { playnextsongs(1); if (hud()) UiHUD.updatesongs(); }
		if (state != gamestate.play || IsPaused || GameInstance.Gameover) return;
		dayclock += Time.deltaTime;
		if (dayclock >= GameProperties.Instance.daypersecond) {
			dayclock -= GameProperties.Instance.daypersecond;
			nextday();
		}
	}
	#endregion

	#region DAY
	void nextday() {
		Game g = GameInstance;
		Company c = g.CompanyProperties;
		DateTime yesterday = g.Date;
		g.Date = yesterday.AddDays(1);
		if (GameProggress.Instance != null) GameProggress.Instance.checkproggress();
		foreach (Competitor comp in g.CompetitorList.ToList()) comp.checkfeature();
		// Generic events fall due one by one; a year's worth of new dates is drawn when they run out.
		if (g.GenericEventdate.Count > 0 && g.Date >= g.GenericEventdate[0]) {
			eventnode e = eventlist != null ? eventlist.getavailablegenericevent() : null;
			if (e != null) {
				g.Lastgenericevent.Add(e.name);
				while (g.Lastgenericevent.Count > Mathf.Max(1, eventlist.nonconditionalelist.Length / 2)) g.Lastgenericevent.RemoveAt(0);
				addevent(new eventtemp(e.name));
			}
			g.GenericEventdate.RemoveAt(0);
			UpdateDebugger();
		}
		if (g.GenericEventdate.Count == 0) g.GenericEventdate.AddRange(GameProperties.Instance.getrandomgenericevent(g.Date));
		// Bankruptcy: gameoverdelay days in debt end the game.
		if (c.Cash < 0) {
			if (g.Gameovercount++ == 0 && hud()) UiHUD.showwarning();
			if (g.Gameovercount >= GameProperties.Instance.gameoverdelay) { showgameover(0); return; }
		} else if (g.Gameovercount > 0) {
			g.Gameovercount = 0;
			if (hud()) UiHUD.hidewarning();
		}
		updateMarketShare();
		updateusers();
		if (g.Date.Month != yesterday.Month) {
			Addcash(monthlybalance());
			g.addgraph(usertemp);
			if (hud()) UiHUD.updategraph();
			// AutoSave rotates slot 0 into the backups 1 and 2, so only a game played from slot 0 is autosaved.
			if (!g.Disablesave && fsmtest != null && SaveLoad.currentgame == 0 && SaveLoad.savedGames.Count >= 3) { savestates(); SaveLoad.AutoSave(); }
		}
		updatevalue();
		// Costs some windows take straight from Cash are caught up once no cash pop-up can be pending.
		if (!hud() || (g.Date - lastcashdate).Days >= 2) cashtemp = c.Cash;
	}

	/// <summary>The "Monthly Balance" as UIUserGraph shows it.</summary>
	float monthlybalance() {
		Company c = GameInstance.CompanyProperties;
		float net = c.CompanyFeatures.Sum(x => x.actualincome - x.actualmaintenance) * 4 * usertemp - payEmployeeSalary() - c.getrentcost() - c.Companymarketing.Sum(x => DataStore.Instance.MarketingList[x.marketingindex].dailyCost * 30);
		return net * (100 - c.Companyinvestor.Sum(x => x.share)) / 100;
	}

	/// <summary>The cash held plus a year of the current monthly profit.</summary>
	void updatevalue() {
		Company c = GameInstance.CompanyProperties;
		valuetemp = c.CompanyValue = Math.Max(0, c.Cash) + 12 * Math.Max(0, monthlybalance());
	}

	void updateusers() {
		Game g = GameInstance;
		float actual = ActualUser;
		// Growth eases into the shown number through the game's own UserIncrementProggress.
		float jump = Mathf.Round(actual - g.Totaluser);
		if (jump >= 1) g.Userproggress.Add(new UserIncrementProggress(jump));
		g.Totaluser = actual;
		usertemp = Mathf.Max(0, actual + g.BoostUser + g.Userincrement);
		g.MaximumUser = Mathf.Max(g.MaximumUser, usertemp);
	}

	public void PauseGame() {
		IsPaused = true;
	}

	/// <summary>Puts timeScale back to 1 for the windows that zeroed it; nothing resumes after game over.</summary>
	public void ResumeGame() {
		if (GameInstance.Gameover || state == gamestate.gameover) return;
		IsPaused = false;
		Time.timeScale = 1;
	}

	public void demoend() {
		senddata("DemoEnd", string.Empty);
		state = gamestate.gameover;
		PauseGame();
		Time.timeScale = 0;
		if (eventlist != null) eventlist.stopallevent();
	}

	public void showgameover(int type) {
		senddata("GameOver", type + string.Empty);
		if (hud()) UiHUD.showgameover(type);
		else { GameInstance.Gameover = true; PauseGame(); }
	}
	#endregion

	#region SCENES AND SAVING
	/// <summary>An office scene is one that holds a GameProggress; the title holds none.</summary>
	void enterscene() {
		if (FindObjectOfType<GameProggress>() == null) { state = gamestate.title; return; }
		Game g = GameInstance;
		hud();
		if (SpawnPoint == null && GameObject.Find("SpawnPoint") != null) SpawnPoint = GameObject.Find("SpawnPoint").transform;
		if (fsmtest == null && GameObject.Find("Story") != null) fsmtest = GameObject.Find("Story").GetComponent<FSMOwner>();
		if (eventlist == null) eventlist = FindObjectOfType<EventList>();
		furnituremanager = FindObjectOfType<FurnitureManager>();
		employeeobjects.Clear();
		List<Employee> emps = g.CompanyProperties.Employees;
		for (int i = 0; i < emps.Count; i++) {
			EmployeeBehavior eb = spawn(emps[i], i);
			if (eb == null) continue;
			bool away = emps[i].Activity == "On Vacation" || emps[i].Activity == "On Training";
			eb.Status = away ? stats.hidden : stats.goToWork;
			eb.setroute(away ? routetype.hidden : routetype.gowork);
		}
		if (furnituremanager != null) {
			foreach (furnituredatehelper h in g.CompanyProperties.FurnitureList) furnituremanager.addfurniture(DataStore.Instance.FurnitureList[h.furnitureindex]);
			furnituremanager.checkallcondition();
		}
		foreach (eventsavehelper s in g.Eventsave.Where(x => x.stat)) activedisablebutton(s.name, true);
		setobjective();
		if (fsmtest != null) {
			fsmtest.StartBehaviour();
			fsmtest.TriggerState(string.IsNullOrEmpty(g.Eventdata) ? "Init" : g.Eventdata);
		}
		if (eventlist != null) foreach (eventproggress ep in g.Eventproggress.ToList()) eventlist.runfsm(ep.name, ep.state);
		if (g.Availablecontract.Count == 0) refreshcontract(true);
		cashtemp = g.CompanyProperties.Cash;
		lastcashdate = g.Date;
		updateMarketShare();
		updateusers();
		updatevalue();
		UpdateProggress();
		if (hud()) UiHUD.updategraph();
		if (g.Gameovercount > 0 && hud()) UiHUD.showwarning();
		UpdateDebugger();
		dayclock = 0;
		state = gamestate.play;
		ResumeGame();
	}

	void leavescene() {
		if (eventlist != null) eventlist.stopallevent();
		if (fsmtest != null && fsmtest.isRunning) fsmtest.StopBehaviour();
		employeeobjects.Clear();
		UiHUD = null; fsmtest = null; eventlist = null; SpawnPoint = null; furnituremanager = null;
		state = gamestate.title;
		IsPaused = false;
		Time.timeScale = 1;
	}

	public void LoadScene(string sceneName) {
		leavescene();
		SceneManager.LoadScene(sceneName);
	}

	public void reloadScene() {
		LoadScene(SceneManager.GetActiveScene().name);
	}

	public void quitgame() {
		savegame();
		Application.Quit();
	}

	/// <summary>Empty means SaveLoad reads the story FSM's state; without one the stored state is kept.</summary>
	string storystate() {
		return fsmtest != null ? string.Empty : (string.IsNullOrEmpty(GameInstance.Eventdata) ? "Init" : GameInstance.Eventdata);
	}

	void savestates() {
		if (eventlist != null) foreach (eventproggress ep in GameInstance.Eventproggress) ep.state = eventlist.getactivestate(ep.name);
	}

	public void savegame() {
		if (GameInstance.Disablesave || GameInstance.Gameover || state == gamestate.gameover) return;
		savestates();
		SaveLoad.Save(storystate());
	}

	public void savegame2(string eventName) {
		savestates();
		SaveLoad.Save(eventName != string.Empty ? eventName : storystate());
	}

	/// <summary>Wipes the three slots; the run is over until the next scene is loaded.</summary>
	public void resetsave() {
		if (eventlist != null) eventlist.stopallevent();
		SaveLoad.resetsavegame();
		SaveLoad.currentgame = 0;
		state = gamestate.gameover;
		cashtemp = GameInstance.CompanyProperties.Cash;
	}
	#endregion

	#region CASH AND NUMBERS
	public void Addcash(double amount) {
		GameInstance.CompanyProperties.Cash += amount;
		lastcashdate = Date;
		if (hud()) UiHUD.AddcashAnimate(amount);
		else cashtemp = GameInstance.CompanyProperties.Cash;
	}

	/// <summary>Monthly salary bill; no side effects (the user graph calls it every frame).</summary>
	public float payEmployeeSalary() {
		return GameInstance.CompanyProperties.Employees.Sum(x => (float)x.Salary);
	}

	public double getcompanyincome() {
		return GameInstance.CompanyProperties.CompanyFeatures.Sum(x => x.actualincome) * 4 * usertemp;
	}

	public string shortenNumber(double n) {
		string[] unit = { "", "K", "M", "B", "T" };
		int i = 0;
		while (Math.Abs(n) >= 1000 && i < unit.Length - 1) { n /= 1000; i++; }
		return n.ToString(i == 0 ? "0" : "0.#", CultureInfo.InvariantCulture) + unit[i];
	}

	public string ToTitleCase(string s) {
		return CultureInfo.InvariantCulture.TextInfo.ToTitleCase(s.ToLower());
	}

	/// <summary>count distinct ints in [min, max).</summary>
	public List<int> getrandomnumber(int min, int max, int count) {
		return Enumerable.Range(min, Math.Max(0, max - min)).OrderBy(x => UnityEngine.Random.value).Take(count).ToList();
	}

	/// <summary>Relative to the company's advancement (its hardest feature).</summary>
	public string getdifficulty(float difficulty) {
		float d = difficulty - GameInstance.CompanyProperties.CompanyAdvancement;
		return d > 2 ? "Very Hard" : d > 0 ? "Hard" : d > -2 ? "Normal" : "Easy";
	}
	#endregion

	#region EMPLOYEES
	public Employee getemployeebyname(string name) {
		Employee e = GameInstance.CompanyProperties.Employees.FirstOrDefault(x => x.Employeename == name);
		if (e != null) return e;
		// A departed employee can linger in an activity's ranking: a stand-in with no motivation adds nothing.
		Debug.LogWarning("Employee not found: " + name);
		e = new Employee(name);
		e.Motivation.Value = 0;
		return e;
	}

	public EmployeeBehavior getemployeebehavior(string name) {
		EmployeeBehavior eb;
		return employeeobjects.TryGetValue(name, out eb) ? eb : null;
	}

	public EmployeeBehavior getemployeebehavior(Employee emp) {
		return getemployeebehavior(emp.Employeename);
	}

	public int GetAvailableEmployeeCount(List<Employee> list) {
		return list.Count(x => x.Available);
	}

	public bool employeefull() {
		Company c = GameInstance.CompanyProperties;
		OfficeData o = DataStore.Instance.office.FirstOrDefault(x => x.officeID == c.companyID) ?? DataStore.Instance.office.OrderBy(x => x.officeemployee).FirstOrDefault();
		return c.Employees.Count >= (o != null ? o.officeemployee : 1);
	}

	EmployeeBehavior spawn(Employee e, int desk) {
		if (employeeprefab == null) return null;
		GameObject go = Instantiate(employeeprefab);
		go.SetActive(true);
		EmployeeBehavior eb = go.GetComponent<EmployeeBehavior>();
		eb.employeenumber = desk;
		eb.reskin(e._spriteName);
		eb.seekroute();
		employeeobjects[e.Employeename] = eb;
		return eb;
	}

	public void AddEmployee(Employee e) {
		GameInstance.CompanyProperties.Employees.Add(e);
		int desk = 0;
		while (employeeobjects.Values.Any(x => x.employeenumber == desk)) desk++;
		EmployeeBehavior eb = spawn(e, desk);
		if (eb != null) eb.setroute(routetype.appear);
		UpdateProggress();
	}

	/// <summary>The object walks out and is disposed at the exit; it stays findable until then.</summary>
	public void FireEmployee(Employee e) {
		removeproggress(e.Employeename);
		GameInstance.CompanyProperties.Employees.Remove(e);
		EmployeeBehavior eb = getemployeebehavior(e);
		if (eb != null) eb.fire2();
		UpdateProggress();
	}

	public void RemoveEmployee(string name) {
		Employee e = GameInstance.CompanyProperties.Employees.FirstOrDefault(x => x.Employeename == name);
		if (e != null) FireEmployee(e);
	}

	/// <summary>Takes the employee off every activity that names its staff; work left with nobody is cancelled.</summary>
	public void removeproggress(string name) {
		Game g = GameInstance;
		foreach (FeatureProggress fp in g.FeatureOnProgress.Where(x => x.EmployeeID.Remove(name) && x.EmployeeID.Count == 0).ToList()) {
			g.FeatureOnProgress.Remove(fp);
			if (!g.CompanyProperties.containFeature(fp.FeatureID) && !g.CompanyProperties.AvailableFeatures.Contains(fp.FeatureID)) g.CompanyProperties.AvailableFeatures.Add(fp.FeatureID);
		}
		// Remove runs for every entry; only entries left empty are dropped.
		g.ResearchOnProgress.RemoveAll(x => x.EmployeeID.Remove(name) && x.EmployeeID.Count == 0);
		g.VacationOnProgress.RemoveAll(x => x.EmployeeID == name);
		g.TrainingOnProggress.RemoveAll(x => x.EmployeeID.Employeename == name);
		UpdateProggress();
	}

	public void disposeEmployee(GameObject go) {
		foreach (string key in employeeobjects.Where(x => x.Value.gameObject == go).Select(x => x.Key).ToList()) employeeobjects.Remove(key);
		Destroy(go);
	}

	/// <summary>A random candidate: stats around ratio, higher in the notable ones, salary near the expected one.</summary>
	public Employee generateEmployee2(int ratio, string[] notablestats) {
		List<CharacterData> chara = DataStore.Instance.charadata;
		CharacterData look = chara.Count > 0 ? chara[UnityEngine.Random.Range(Mathf.Min(2, chara.Count - 1), chara.Count)] : new CharacterData();
		string name = look.gender == Gender.male ? RandomNameGenerator.Instance.CreateRandomGuyName() : look.gender == Gender.female ? RandomNameGenerator.Instance.CreateRandomFemaleName() : RandomNameGenerator.Instance.CreateRandomName();
		Employee e = new Employee(name, look.spritename, Date);
		foreach (KeyValuePair<string, FloatWithMax> s in e.Stats)
			s.Value.Value = UnityEngine.Random.Range(ratio, ratio * 2 + 1) + (notablestats != null && notablestats.Contains(s.Key) ? ratio : 0);
		e.Salary = Mathf.RoundToInt(e.getexpectedsalary() * UnityEngine.Random.Range(0.8f, 1.2f));
		return e;
	}

	public void raisesalary(string name, float percentage) {
		Employee e = getemployeebyname(name);
		e.Salary = (int)(e.Salary * (100 + percentage) / 100);
	}

	public void raisemotivation(string name, float percentage) {
		getemployeebyname(name).Motivation.Value *= (100 + percentage) / 100;
	}

	public void extendvacation(string name, int percentage) {
		foreach (VacationProggress v in GameInstance.VacationOnProgress.Where(x => x.EmployeeID == name))
			v.Activity.End = v.Activity.End.AddDays((v.Activity.End - v.Activity.Begin).TotalDays * percentage / 100);
	}

	public void showemployeestats(Transform employeeObject) {
		EmployeeBehavior eb = employeeObject.GetComponent<EmployeeBehavior>();
		string name = employeeobjects.Where(x => x.Value == eb).Select(x => x.Key).FirstOrDefault();
		if (name != null && hud()) UiHUD.showemployee(GameInstance.CompanyProperties.getemployeeindexbyname(name));
	}
	#endregion

	#region ACTIVITIES
	public void UpdateProggress() {
		if (hud()) UiHUD.updateProggress();
	}

	float stafftime(int time, int rec, int count) {
		return count > 0 ? time * Mathf.Max(1f, rec / (float)count) : time;
	}

	/// <summary>Days per stage: the feature's development time, longer when short of the recommended staff.</summary>
	public float GetFeatureTime(int featureID, List<string> employees) {
		Feature f = DataStore.Instance.getFeaturebyID(featureID);
		return Mathf.Max(1, stafftime(f.developmentTime, f.RecommendedEmployee, employees.Count));
	}

	public int GetMarketingtime(int marketingindex, List<string> employees) {
		Marketing m = DataStore.Instance.MarketingList[marketingindex];
		return Mathf.Max(1, Mathf.CeilToInt(stafftime(m.developmenttime, m.recommendedemployee, employees != null ? employees.Count : 0)));
	}

	/// <summary>0..1: the team's daily points against what the difficulty asks of the recommended staff.</summary>
	float work(float points, DateTime begin, float difficulty, int rec) {
		float days = Mathf.Max(1, (float)(Date - begin).TotalDays);
		return Mathf.Clamp01(points / days / (Mathf.Max(1, difficulty) * Mathf.Max(1, rec) * 2));
	}

	/// <summary>
	/// Tech, usability, aesthetic and total on 0..10: the work done times how close the player's split
	/// (summing to 10) is to the wanted weights, plus tools; the total is weighted as the competitors' is.
	/// </summary>
	float[] scores(float[] points, float[] answer, float[] want, float[] tools, float difficulty, int rec, DateTime begin) {
		float[] s = new float[4];
		float wsum = Mathf.Max(1, want.Sum());
		for (int i = 0; i < 3; i++) {
			float fit = answer != null && answer.Length > i ? 1 - Mathf.Abs(answer[i] - want[i] * 10 / wsum) / 10 : 1;
			s[i] = Mathf.Clamp(10 * work(points[i], begin, difficulty, rec) * fit + tools[i] / 5, 0, 10);
			s[3] += s[i] * want[i] / wsum;
		}
		return s;
	}

	public FeatureResult GetFeatureScore2(FeatureProggress fp) {
		Feature f = DataStore.Instance.getFeaturebyID(fp.FeatureID);
		float[] s = scores(new[] { fp.Featurepoint, fp.Featurepoinu, fp.Featurepoina }, fp.Answer, new float[] { f.BarAnswerT, f.BarAnswerU, f.BarAnswerA }, new[] { fp.Toolsmodifiert, fp.Toolsmodifieru, fp.Toolsmodifiera }, f.Difficulty, f.RecommendedEmployee, fp.Activity.Begin);
		return new FeatureResult(fp.FeatureID, fp.EmployeeID, fp.Answer, s[0], s[1], s[2], s[3]);
	}

	public contractresult contractscore(ContractProggress cp) {
		float[] s = scores(new[] { cp.Featurepoint, cp.Featurepoinu, cp.Featurepoina }, cp.Answer, new[] { cp.T, cp.U, cp.A }, new float[3], cp.Diff, cp.Rec, cp.Activity.Begin);
		return new contractresult(cp, s[3], s[0], s[1], s[2], Mathf.Clamp(Mathf.Round(s[3] / 2), 1, 5));
	}

	public MarketingResult GetMarketingScore2(MarketingProggress mp) {
		Marketing m = DataStore.Instance.MarketingList[mp.Marketingindex];
		return new MarketingResult(mp, 10 * work(mp.Points, mp.Activity.Begin, m.difficulty, m.recommendedemployee));
	}

	public float[] getcompanystatswithout(int featureID) {
		List<FeatureResult> fs = GameInstance.CompanyProperties.CompanyFeatures.Where(x => x.featureID != featureID).ToList();
		return new float[] { fs.Sum(x => x.Tech) + 1, fs.Sum(x => x.Usability) + 1, fs.Sum(x => x.Aesthetic) + 1 };
	}

	public void UpdateCompanyStats() {
		Company c = GameInstance.CompanyProperties;
		c.Stats["tech"].Value = c.CompanyFeatures.Sum(x => x.Tech) + 1;
		c.Stats["usability"].Value = c.CompanyFeatures.Sum(x => x.Usability) + 1;
		c.Stats["aesthetic"].Value = c.CompanyFeatures.Sum(x => x.Aesthetic) + 1;
		updateMarketShare();
		updateusers();
	}

	void unlocknext(int[] features, string[] research) {
		Company c = GameInstance.CompanyProperties;
		List<Feature> unlocked = new List<Feature>();
		foreach (int n in features.Where(n => !c.AvailableFeatures.Contains(n) && !c.containFeature(n) && !GameInstance.FeatureOnProgress.Any(x => x.FeatureID == n))) {
			c.AvailableFeatures.Add(n);
			unlocked.Add(DataStore.Instance.getFeaturebyID(n));
		}
		foreach (string r in research) addavailableresearch(r);
		if (unlocked.Count > 0 && hud()) { UiHUD.addfeatureunlock(unlocked); UiHUD.activatefeaturenotif(); }
	}

	public void checknext(int featureID) {
		Feature f = DataStore.Instance.getFeaturebyID(featureID);
		unlocknext(f.nextFeature, f.nextResearch);
	}

	public void checknext(Research r) {
		unlocknext(r.nextFeature, r.nextResearch);
	}

	public void addavailableresearch(string name) {
		Company c = GameInstance.CompanyProperties;
		if (c.containAvailableResearch(name) || c.containResearch(name)) return;
		c.AvailableResearch.Add(DataStore.Instance.getResearch(name));
		if (hud()) UiHUD.activateresearchnotif();
	}

	public bool needresearch(Feature f) {
		return f.researchRequirement.Any(r => !GameInstance.CompanyProperties.containResearch(r));
	}

	public bool isResearchinProggress(string researchName) {
		return GameInstance.ResearchOnProgress.Any(x => x.ResearchID.Name == researchName);
	}

	public bool isFeatureinProggress(Feature f) {
		return GameInstance.FeatureOnProgress.Any(x => x.FeatureID == f.FeatureID);
	}

	public bool isFeatureAvailable(Feature f) {
		return GameInstance.CompanyProperties.AvailableFeatures.Contains(f.FeatureID) || GameInstance.CompanyProperties.containFeature(f) || isFeatureinProggress(f);
	}

	public void removefeatureproggress(Feature f) {
		foreach (FeatureProggress fp in GameInstance.FeatureOnProgress.Where(x => x.FeatureID == f.FeatureID).ToList()) {
			fp.featurecancel();
			GameInstance.FeatureOnProgress.Remove(fp);
		}
		if (!GameInstance.CompanyProperties.containFeature(f) && !GameInstance.CompanyProperties.AvailableFeatures.Contains(f.FeatureID)) GameInstance.CompanyProperties.AvailableFeatures.Add(f.FeatureID);
		UpdateProggress();
		savegame();
	}

	/// <summary>The share of the feature tree reached sets how much new features cost.</summary>
	public void updatefeaturepercentage() {
		float reached = GameInstance.CompanyProperties.CompanyFeatures.Max(x => DataStore.Instance.getFeaturebyID(x.featureID).FeatureAdvancement);
		GameInstance.Multi.Featurecostmultiplier = 1 + reached / Mathf.Max(1, DataStore.Instance.getmaxadvancement());
	}

	public void extendproggress(int percentage) {
		foreach (FeatureProggress p in GameInstance.FeatureOnProgress) p.Activity.End = p.Activity.End.AddDays(p.getduration() * percentage / 100f);
		foreach (ContractProggress p in GameInstance.ContractOnProggress) p.Activity.End = p.Activity.End.AddDays(p.getduration() * percentage / 100f);
		foreach (MarketingProggress p in GameInstance.MarketingOnProggress) p.Activity.End = p.Activity.End.AddDays(p.getduration() * percentage / 100f);
	}

	/// <summary>Five offers; the first list (initialcontract) holds only the easiest ones.</summary>
	public void refreshcontract(bool initialcontract) {
		List<int> diffs = Enumerable.Range(1, initialcontract ? 1 : 5).Where(d => DataStore.Instance.contractdata.Any(x => x.dif == d)).ToList();
		GameInstance.Availablecontract.Clear();
		for (int i = 0; i < 5 && diffs.Count > 0; i++)
			GameInstance.Availablecontract.Add(new Contract(UnityEngine.Random.Range(1, 6), DataStore.Instance.getcontract(diffs[UnityEngine.Random.Range(0, diffs.Count)]), UnityEngine.Random.Range(1, 4)));
	}
	#endregion

	#region MARKET
	/// <summary>Player first, then the competitors; the smoothing and boost arrays are grown to match.</summary>
	List<Company> companies() {
		Game g = GameInstance;
		List<Company> cs = new List<Company> { g.CompanyProperties };
		cs.AddRange(g.CompetitorList.Cast<Company>());
		marketincrement[] inc = g.MarketShareIncrement;
		if (inc.Length < cs.Count) {
			int old = inc.Length;
			Array.Resize(ref inc, cs.Count);
			for (int i = old; i < inc.Length; i++) inc[i] = new marketincrement(5, 4);
			g.MarketShareIncrement = inc;
		}
		float[] boost = g.MarketShareBoost;
		if (boost == null || boost.Length < cs.Count) { Array.Resize(ref boost, cs.Count); g.MarketShareBoost = boost; }
		return cs;
	}

	/// <summary>A company's pull in one region and group: its product's stats (none without a product) times its marketing there.</summary>
	float weight(Company c, int region, int demo) {
		if (c.CompanyFeatures.Count == 0) return 0;
		float mk = c is Competitor ? ((Competitor)c).MarketingPoint : c.Companymarketing.Where(m => m.region == region).Sum(m => m.getmarketingdemographic(demo));
		return Mathf.Max(0, c.Stats["tech"].Value + c.Stats["usability"].Value + c.Stats["aesthetic"].Value + c.StatsBoost.Values.Sum()) * (1 + mk);
	}

	/// <summary>
	/// Per region and group each company takes its weight over all weights plus the unclaimed
	/// marketingoffset, which the company stores; the shown share adds its boost, and a cell's
	/// shown shares never sum above 1.
	/// </summary>
	void computeshares() {
		Game g = GameInstance;
		List<Company> cs = companies();
		float pop = Mathf.Max(1, g.Country.Sum(x => x.population));
		float[] shown = new float[cs.Count];
		marketincrement[] cells = cs.Select(c => new marketincrement(5, 4)).ToArray();
		for (int r = 0; r < g.Country.Length; r++) {
			for (int d = 0; d < g.Country[r].demography.Length; d++) {
				float[] w = cs.Select(c => weight(c, r, d)).ToArray();
				float total = w.Sum() + GameProperties.Instance.marketingoffset;
				float[] share = w.Select(x => total > 0 ? x / total : 0).ToArray();
				float[] cell = share.Select((x, i) => Mathf.Max(0, x + g.MarketShareBoost[i])).ToArray();
				float sum = Mathf.Max(1, cell.Sum());
				for (int i = 0; i < cs.Count; i++) {
					cs[i].updatemarketshare(r, d, share[i]);
					cells[i].regionincrement[r].demographyincrement[d] = cell[i] / sum;
					shown[i] += Mathf.Clamp01(cell[i] / sum + g.MarketShareIncrement[i].regionincrement[r].demographyincrement[d]) * g.Country[r].demography[d].precentage / 100f * g.Country[r].population / pop;
				}
			}
		}
		foreach (Company c in cs) c.updatemarketshare();
		g.updateresult();
		_marketshare = shown;
		_cellshares = cells;
	}

	public void updateMarketShare() {
		computeshares();
		if (hud()) UiHUD.UpdateMarketShare();
	}

	/// <summary>Each company's shown share per region and group, boost included, as the last computeshares left it.</summary>
	public marketincrement[] getallmarketingdetail() {
		if (_cellshares.Length != GameInstance.CompetitorList.Count + 1) computeshares();
		return _cellshares;
	}

	public void addboostcompanymarketshare(float value, int companyIndex) {
		companies();
		if (companyIndex < GameInstance.MarketShareBoost.Length) GameInstance.MarketShareBoost[companyIndex] += value;
		updateMarketShare();
	}

	public void addCompetitor(Competitor c) {
		GameInstance.CompetitorList.Add(c);
		updateMarketShare();
	}

	public void addfeaturedonelog(string companyName, string featureName) {
		addlog(companyName + " released " + featureName);
	}

	/// <summary>The investor buys the share at the company's value.</summary>
	public void addinvestor(int investorIndex, float share) {
		GameInstance.CompanyProperties.Companyinvestor.Add(new investorshare(investorIndex, share));
		Addcash(GameInstance.CompanyProperties.CompanyValue * share / 100);
	}
	#endregion

	#region FURNITURE
	public void AddFurniture(Furniture f) {
		GameInstance.CompanyProperties.addfurniture(f);
		boostfurniture(f, 1);
		if (furnituremanager != null) { furnituremanager.addfurniture(f); furnituremanager.checkallcondition(); }
	}

	public void DeleteFurniture(Furniture f) {
		GameInstance.CompanyProperties.removefurniture(f);
		boostfurniture(f, -1);
		if (furnituremanager != null) { furnituremanager.removefurniture(f); furnituremanager.checkallcondition(); }
	}

	/// <summary>An owned piece adds its four stats to the company's boosts (sign 1), a removed one takes them off (sign -1).</summary>
	void boostfurniture(Furniture f, int sign) {
		Dictionary<string, float> b = GameInstance.CompanyProperties.StatsBoost;
		b["tech"] += sign * f.tech; b["usability"] += sign * f.usability; b["aesthetic"] += sign * f.aesthetic; b["marketing"] += sign * f.marketing;
	}

	public bool alreadyhavebetterquality(Furniture f) {
		return GameInstance.CompanyProperties.FurnitureList.Select(h => DataStore.Instance.FurnitureList[h.furnitureindex]).Any(x => x.FunitureType == f.FunitureType && x._level >= f._level);
	}

	public bool alreadyhavebetterquality(int furnitureIndex) {
		return alreadyhavebetterquality(DataStore.Instance.FurnitureList[furnitureIndex]);
	}

	/// <summary>Takes percentage off a random owned feature's scores.</summary>
	public void Decreasefeature(float percentage) {
		List<FeatureResult> fs = GameInstance.CompanyProperties.CompanyFeatures;
		if (fs.Count > 0) Decreasefeature(fs[UnityEngine.Random.Range(0, fs.Count)].featureID, percentage);
	}

	public void Decreasefeature(int featureID, float percentage) {
		FeatureResult f = GameInstance.CompanyProperties.CompanyFeatures.FirstOrDefault(x => x.featureID == featureID);
		if (f == null) return;
		f.setscorenypercentage(100 - percentage);
		UpdateCompanyStats();
	}
	#endregion

	#region EVENTS
	public void addevent(eventtemp e) {
		GameInstance.Eventproggress.Add(new eventproggress(e.ename, e.var1, e.var2, e.var3));
		if (eventlist != null) eventlist.runfsm(e.ename);
	}

	/// <summary>Registers the unlock dialogs of this UI so they are saved; EventList starts them.</summary>
	public void addevent(UIName ui) {
		if (eventlist == null) return;
		foreach (unlockevent u in eventlist.unlocklist.Where(x => x.name == ui && !GameInstance.Eventproggress.Any(p => p.name == x.eventname)))
			GameInstance.Eventproggress.Add(new eventproggress(u.eventname));
	}

	public void removeevent(eventname ev) {
		GameInstance.Eventproggress.RemoveAll(x => x.name == ev);
	}

	/// <summary>index is 1-based: 1 is vartemp1 ... 4 is vartemp4.</summary>
	public string getvar(eventname ev, int index) {
		eventproggress ep = GameInstance.Eventproggress.FirstOrDefault(x => x.name == ev);
		if (ep == null) return string.Empty;
		switch (index) {
		case 1: return ep.vartemp1;
		case 2: return ep.vartemp2;
		case 3: return ep.vartemp3;
		case 4: return ep.vartemp4;
		}
		return string.Empty;
	}

	public void seteventdate(eventname ev, DateTime d) {
		eventproggress ep = GameInstance.Eventproggress.FirstOrDefault(x => x.name == ev);
		if (ep == null) GameInstance.Eventproggress.Add(ep = new eventproggress(ev));
		ep.dateevent = d;
	}

	public DateTime geteventdate(eventname ev) {
		eventproggress ep = GameInstance.Eventproggress.FirstOrDefault(x => x.name == ev);
		return ep != null ? ep.dateevent : DateTime.MaxValue;
	}

	public void seteventresponse(int response, eventname ev) {
		GameInstance.Eventresponse[ev] = response;
	}

	public int getresponse(eventname ev) {
		int r;
		return GameInstance.Eventresponse.TryGetValue(ev, out r) ? r : -1;
	}

	public int geteventprobability(eventname ev) {
		if (eventlist == null) return 0;
		eventnode n = eventlist.conditionalelist.Concat(eventlist.nonconditionalelist).FirstOrDefault(x => x.name == ev);
		return n != null ? n.probability : 0;
	}

	public int geteventparam(eventname ev, unlocktrigger t) {
		return eventlist != null ? eventlist.getparam(ev, t) : -1;
	}

	public void unlockevent(UIName ui) {
		if (eventlist != null) eventlist.unlockevent(ui);
		else addunlockevent(ui);
	}

	public void addunlockevent(UIName ui) {
		eventsavehelper s = GameInstance.Eventsave.FirstOrDefault(x => x.name == ui);
		if (s == null) GameInstance.Eventsave.Add(new eventsavehelper(ui, true));
		else s.stat = true;
		activedisablebutton(ui, true);
	}

	public void settutorial(bool flag) {
		GameInstance.Tutorial = flag;
	}

	public void startutorial(tutorialtype t) {
		if (hud()) UiHUD.startutorial(t);
	}

	public void addobjective(string o) {
		if (!GameInstance.Objective.Contains(o)) GameInstance.Objective.Add(o);
		if (hud()) UiHUD.addobjective(o);
	}

	public void removeobjective(string o) {
		GameInstance.Objective.RemoveAll(x => x == o);
		if (hud()) UiHUD.removeobjective(o);
	}

	/// <summary>Rebuilds the HUD's objective list from the saved objectives.</summary>
	public void setobjective() {
		if (!hud()) return;
		UiHUD.resetobjective();
		foreach (string o in GameInstance.Objective) UiHUD.addobjective(o);
	}
	#endregion

	#region UI RELAYS
	/// <summary>Finds the HUD as GameProggress does; false where there is none (the title).</summary>
	bool hud() {
		if (UiHUD == null && GameObject.FindGameObjectWithTag("HUD") != null) UiHUD = GameObject.FindGameObjectWithTag("HUD").GetComponent<UIHUD>();
		return UiHUD != null;
	}

	public void ShowMessage(string content, string title, int sound, int priority, Sprite image, string[] choice, Employee gen, eventname ev) {
		if (GameProggress.Instance != null) GameProggress.Instance.addmessagebox(content, title, priority, image, choice, gen, ev, sound);
	}

	public void ShowWarning(string msg) {
		playsongs(soundtype.locked);
		if (hud()) UiHUD.showmessagewarning(msg);
	}

	public void SendEmail(string name, Sprite pic, string address, string[] response, string subject, string content) {
		if (hud()) UiHUD.showEmail(name, pic, address, response, subject, content);
	}

	public void addlog(string s) {
		if (hud()) UiHUD.addlog(s);
		else Debug.Log(s);
	}

	public void addTweet(twitkategoty cat, string actor, int count, int priority) {
		if (hud()) UiHUD.addTweet(cat, count, priority, actor);
	}

	public void addTweet(string actor, string tweet, int priority) {
		if (hud()) UiHUD.addTweet(actor, tweet, priority);
	}

	public void activedisablebutton(UIName ui, bool active) {
		if (hud()) UiHUD.activedisablebutton(ui, active);
	}

	public bool isPageOpen(UIName ui) {
		return hud() && UiHUD.isPageOpen(ui);
	}

	public bool noActiveWindow() {
		return !hud() || UiHUD.noActiveWindow();
	}

	public void deactiveallwindow() {
		if (hud()) UiHUD.DeactiveAllWindow();
		else ResumeGame();
	}

	public void deactiveallselectedbutton() {
		if (hud()) UiHUD.deactiveallselectedbutton();
	}

	public void UpdateDebugger() {
		if (hud()) UiHUD.UpdateDebugger();
	}

	public void fadein() {
		if (hud()) UiHUD.fadein();
	}

	public void increaseboundary(int step) {
		BoundaryHandler b = FindObjectOfType<BoundaryHandler>();
		if (b != null) b.setfloor(step);
	}

	public void setCursor(int c) {
		customcursor cur = GameProperties.Instance.customization;
		if (cur == null) return;
		switch (c) {
		case 0: Cursor.SetCursor(cur.normalcursor, new Vector2(21f, 10f), CursorMode.Auto); break;
		case 1: Cursor.SetCursor(cur.hovercursor, new Vector2(30f, 0f), CursorMode.Auto); break;
		case 2: Cursor.SetCursor(cur.dragcursor, Vector2.zero, CursorMode.Auto); break;
		}
	}
	#endregion

	#region SOUND
	public void playsongs(soundtype s) {
		if (s == soundtype.none || !GameSetting.Sfxenable || sfxSource == null || sfx == null || (int)s >= sfx.Length || sfx[(int)s] == null) return;
		sfxSource.PlayOneShot(sfx[(int)s]);
	}

	void playsong(int index) {
		currentsong = (index % songs.Length + songs.Length) % songs.Length;
		musicpaused = musicstopped = false;
		if (bgmSource == null) return;
		bgmSource.clip = songs[currentsong];
		bgmSource.Play();
	}

	public void playnextsongs(int step) {
		if (songs != null && songs.Length > 0) playsong(currentsong + step);
	}

	public string getsongsname() {
		return songs != null && songs.Length > 0 && songs[currentsong] != null ? songs[currentsong].name : string.Empty;
	}

	public void pausemusic() {
		musicpaused = true;
		if (bgmSource != null) bgmSource.Pause();
	}

	/// <summary>After stopmusic the track restarts, otherwise it goes on where it paused.</summary>
	public void resumemusic(bool stopped) {
		bool restart = stopped || musicstopped;
		musicpaused = musicstopped = false;
		if (bgmSource == null) return;
		if (restart) bgmSource.Play();
		else bgmSource.UnPause();
	}

	public void stopmusic() {
		musicstopped = true;
		if (bgmSource != null) bgmSource.Stop();
	}

	/// <summary>Steps the effects volume (the HUD's SFX control).</summary>
	public void updatevol(float a) {
		GameSetting.Sfx = Mathf.Clamp01(GameSetting.Sfx + a);
		updatevolsetting();
	}

	public string getsfxvolume() {
		return Mathf.RoundToInt(GameSetting.Sfx * 100) + "%";
	}

	void applyvolume() {
		if (bgmSource != null) bgmSource.volume = GameSetting.Bgmenable ? GameSetting.Bgm : 0;
		if (sfxSource != null) sfxSource.volume = GameSetting.Sfxenable ? GameSetting.Sfx : 0;
	}

	/// <summary>Applies and stores the settings (SaveLoad.Save writes them with the games, so not while saving is blocked).</summary>
	public void updatevolsetting() {
		applyvolume();
		if (!GameInstance.Disablesave && !GameInstance.Gameover && state != gamestate.gameover) SaveLoad.Save(storystate());
	}
	#endregion

	#region DATA
	/// <summary>No server is named anywhere, so each record is appended as one JSON line to a local file.</summary>
	public void senddata(string eventName, string info) {
		Company c = GameInstance.CompanyProperties;
		double version;
		double.TryParse(Application.version, NumberStyles.Float, CultureInfo.InvariantCulture, out version);
		ProggressData d = new ProggressData {
			Id = ++datacount, GUID = GameInstance.PlayerID, PlayerName = GameInstance.PlayerName, StartupName = c.CompanyName,
			EventName = eventName, EventInformation = info, RealDateTime = DateTime.Now, GameDateTime = GameInstance.Date,
			PlayerMoney = c.Cash, NumberOfEmployee = c.Employees.Count, SumOfEmployeeMotivation = (int)c.Employees.Sum(x => x.Motivation.Value),
			CompanyValue = c.CompanyValue, MarketSharePlayer = currentmarketshare[0], GameVersion = version,
			NumOfActiveUser = (int)usertemp, MonthlyBalance = monthlybalance()
		};
		File.AppendAllText(Path.Combine(Application.persistentDataPath, "proggressdata.json"), JsonConvert.SerializeObject(d) + "\n");
	}

	public void sendfeedback(string name, string email, string text) {
		File.AppendAllText(Path.Combine(Application.persistentDataPath, "feedback.json"), JsonConvert.SerializeObject(new { Name = name, Email = email, Feedback = text, RealDateTime = DateTime.Now }) + "\n");
	}
	#endregion
}
