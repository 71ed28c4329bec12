// The start: the Unity player's part and no more. Creates the first scene's persistent object with the real classes
// and the inspector data of data/, builds the office scenes' objects that the scripts reach, starts or continues a
// game as the title screens do, and runs frames. Program.cs and the tests boot through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using NodeCanvas.StateMachines;
using SmartLocalization;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Boot
{
	public const float FrameTime = 0.05f;
	public static string DataDir;

	/// <summary>data/: the first folder holding data/ above the current directory or the program.</summary>
	public static string FindData()
	{
		foreach (string from in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
			for (DirectoryInfo d = new DirectoryInfo(from); d != null; d = d.Parent)
				if (File.Exists(Path.Combine(d.FullName, "data", "DataStore.json"))) return Path.Combine(d.FullName, "data");
		throw new DirectoryNotFoundException("No data/ folder above " + Directory.GetCurrentDirectory());
	}

	/// <summary>A fresh world in the title scene with its persistent object (GameProperties, DataStore, GameManager),
	/// after its first frame. Returns that object.</summary>
	public static GameObject Start()
	{
		Host.Reset();
		DataDir = FindData();
		// statics as a new process has them (tests boot more than once)
		typeof(DataStore).GetField("m_referenceCount", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
		SaveLoad.savedGames = new List<Game>();
		SaveLoad.currentgame = 0;
		SaveLoad.gameSetting = new Setting();
		LanguageManager.DataFile = Path.Combine(DataDir, "language.txt");
		Host.SceneBuilder = BuildScene;
		SceneManager.LoadScene("Title");

		GameObject go = Obj("GameManager", null, typeof(GameProperties), typeof(DataStore), typeof(GameManager));
		GameManager gm = go.GetComponent<GameManager>();
		gm.bgmSource = go.AddComponent<AudioSource>();
		gm.sfxSource = go.AddComponent<AudioSource>();
		gm.employeeprefab = EmployeePrefab();
		go.SetActive(true);
		Host.Step(FrameTime);
		return go;
	}

	/// <summary>As the new-game screen (UIPlay.newgame): every save slot gets the new game, then the first office.</summary>
	public static void NewGame(string founder, string company)
	{
		for (int a = 0; a < SaveLoad.savedGames.Count; a++)
			SaveLoad.savedGames[a] = new Game(founder, company, string.Empty, 0);
		GameManager.Instance.LoadScene("1stOffice");
		Host.Step(FrameTime);
	}

	/// <summary>As the continue screen: UIContinue.loadgame(0) loads the saved company's office. False when slot 0
	/// was never played (UIContinue shows its notice then).</summary>
	public static bool Continue()
	{
		if (SaveLoad.savedGames.Count == 0 || SaveLoad.savedGames[0].Date == default(DateTime)) return false;
		GameObject screen = new GameObject("Continue");
		screen.SetActive(false);
		screen.AddComponent<UIContinue>().loadgame(0);
		Host.Step(FrameTime);
		return true;
	}

	/// <summary>Runs frames until the game date has moved that many days; perDay gets each new date's day count.
	/// Stops with a warning when no day passes for 600 s (the clock waits for a click no one makes).</summary>
	public static void RunDays(int days, Action<int> perDay = null)
	{
		DateTime start = GameManager.GameInstance.Date, seen = start;
		int idle = 0;
		while ((GameManager.GameInstance.Date - start).TotalDays < days)
		{
			Host.Step(FrameTime);
			DateTime now = GameManager.GameInstance.Date;
			if (now == seen)
			{
				if (++idle * FrameTime > 600) { Debug.LogWarning("No new day in 600 s: the game's clock stands."); return; }
				continue;
			}
			idle = 0;
			seen = now;
			if (perDay != null) perDay((int)(now - start).TotalDays);
		}
	}

	/// <summary>What UIHUD.updateInfo shows: date, cash, company value, users.</summary>
	public static string Hud()
	{
		DateTime d = GameManager.GameInstance.Date;
		GameManager gm = GameManager.Instance;
		return "Y" + d.Year + " M" + d.Month + " W" + Mathf.Clamp(Mathf.CeilToInt((float)d.Day / 7f), 0, 4)
			+ "  cash $" + gm.shortenNumber(gm.cashtemp) + "  value $" + gm.shortenNumber(gm.valuetemp)
			+ "  users " + gm.shortenNumber(gm.usertemp);
	}

	// An office scene ("1stOffice" and each OfficeData.officeScene): what the scripts reach by tag, Instance or a
	// GameManager field, no UI. "Title" holds only the persistent object.
	static void BuildScene(string scene)
	{
		if (scene == "Title" || scene != "1stOffice" && !DataStore.Instance.office.Any(o => o.officeScene == scene)) return;
		List<GameObject> roots = new List<GameObject> {
			Obj("GameProggress", null, typeof(GameProggress)),
			Obj("EventList", null, typeof(EventList)),
			Obj("FurnitureManager", null, typeof(FurnitureManager)),
			Obj("Story", null, typeof(FSMOwner)),	// the story FSM: its graph asset does not exist
			Obj("SpawnPoint", null) };
		Obj("BeamPoint", roots[4].transform);

		GameObject routes = Obj("RouteManager", null, typeof(RouteManager));
		routes.tag = "RouteManager";
		RouteManager rm = routes.GetComponent<RouteManager>();
		int desks = DataStore.Instance.office.Max(o => o.officeemployee);
		Func<string, SWS.PathManager> path = n => Obj(n, routes.transform, typeof(SWS.PathManager)).GetComponent<SWS.PathManager>();
		Func<string, SWS.PathManager[]> paths = n => Enumerable.Range(0, desks).Select(i => path(n + i)).ToArray();
		rm.EnterRoute = path("EnterRoute");
		rm.ExitRoute = path("ExitRoute");
		rm.HiddenRoute = path("HiddenRoute");
		rm.WalkingRoute = paths("WalkingRoute");
		rm.WorkingRoute = paths("WorkingRoute");
		rm.ExitWorkingRoute = paths("ExitWorkingRoute");
		rm.work = paths("work");
		rm.mode = new int[desks];
		roots.Add(routes);
		foreach (GameObject g in roots) g.SetActive(true);
	}

	// GameManager's employee prefab: an asset, so it waits under an inactive kept holder and only its clones run.
	static GameObject EmployeePrefab()
	{
		GameObject holder = new GameObject("Prefabs");
		holder.SetActive(false);
		UnityEngine.Object.DontDestroyOnLoad(holder);
		GameObject e = Obj("Employee", holder.transform, typeof(SpriteRenderer), typeof(Animator), typeof(SWS.splineMove),
			typeof(ReSkinAnimation), typeof(OrderManager), typeof(EmployeeBehavior));
		GameObject emo = Obj("Emoticon", e.transform, typeof(EmoticonScript2), typeof(EmoticonAnimation2));
		Obj("Box", emo.transform, typeof(SpriteRenderer));
		EmoticonScript2 es = emo.GetComponent<EmoticonScript2>();
		es.emoticon = Obj("Icon", emo.transform, typeof(SpriteRenderer)).transform;
		es.emoticonlist = Enumerable.Range(0, 8).Select(i => Sprite.Blank("emoticon" + i)).ToArray();
		emo.SetActive(false);	// EmoticonAnimation2.begin shows it
		Obj("Beam", e.transform, typeof(SpriteRenderer));
		EmployeeBehavior b = e.GetComponent<EmployeeBehavior>();
		b.Emoticon = emo.transform;
		b.spawndelay = 3;
		return e;
	}

	// An object as a scene file holds it: components with their inspector data (data/<Component>.json), a root left
	// inactive until the caller has wired it, so Awake sees the data as it does in Unity.
	static GameObject Obj(string name, Transform parent, params Type[] components)
	{
		GameObject go = new GameObject(name);
		if (parent == null) go.SetActive(false); else go.transform.SetParent(parent, false);
		foreach (Type t in components)
		{
			Component c = go.AddComponent(t);
			string file = Path.Combine(DataDir, t.Name + ".json");
			if (File.Exists(file)) JsonConvert.PopulateObject(File.ReadAllText(file), c, Settings);
			Fill(c, 0);
		}
		return go;
	}

	static readonly JsonSerializerSettings Settings = new JsonSerializerSettings {
		ContractResolver = new UnityFields(), ObjectCreationHandling = ObjectCreationHandling.Replace,
		MissingMemberHandling = MissingMemberHandling.Error, Converters = { new Blank() } };

	// Unity's serialised fields: public or [SerializeField], not [NonSerialized], of the game's classes and the engine's structs.
	static IEnumerable<FieldInfo> Fields(Type t)
	{
		for (; t != null && t != typeof(object) && (t.IsValueType || t.Assembly != typeof(GameObject).Assembly); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !f.IsInitOnly) yield return f;
	}

	// a [Serializable] class Unity stores inline (not an object reference)
	static bool Inline(Type t) => t.IsClass && t.IsSerializable && !t.IsAbstract && !t.IsGenericType && !t.IsArray && !typeof(Delegate).IsAssignableFrom(t)
		&& !typeof(UnityEngine.Object).IsAssignableFrom(t) && (t.Assembly == typeof(Game).Assembly || t.Assembly == typeof(GameObject).Assembly);

	static bool Element(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(UnityEngine.Object).IsAssignableFrom(t)
		|| (t.IsValueType && t.Assembly == typeof(GameObject).Assembly) || Inline(t);

	static Type ListOf(Type t) => t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;

	static object New(Type t) => t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) is ConstructorInfo c
		? c.Invoke(null) : RuntimeHelpers.GetUninitializedObject(t);

	// What Unity's deserialiser leaves in a serialised field the data does not set: "" for a string, an empty array
	// or list, a new instance of an inline class (filled likewise); object references stay null.
	static void Fill(object o, int depth)
	{
		if (o == null || depth > 7) return;
		foreach (FieldInfo f in Fields(o.GetType()))
		{
			Type t = f.FieldType, e = ListOf(t);
			object v = f.GetValue(o);
			if (v == null)
			{
				if (t == typeof(string)) v = string.Empty;
				else if (e != null && Element(e)) v = t.IsArray ? Array.CreateInstance(e, 0) : Activator.CreateInstance(t);
				else if (Inline(t)) v = New(t);
				else continue;
				f.SetValue(o, v);
			}
			if (Inline(t)) Fill(v, depth + 1);
			else if (e != null && Inline(e)) foreach (object item in (IList)v) Fill(item, depth + 1);
		}
	}

	class UnityFields : DefaultContractResolver
	{
		protected override List<MemberInfo> GetSerializableMembers(Type t) =>
			Fields(t).GroupBy(f => f.Name).Select(g => (MemberInfo)g.First()).ToList();

		protected override JsonProperty CreateProperty(MemberInfo m, MemberSerialization s)
		{
			JsonProperty p = base.CreateProperty(m, s);
			p.Readable = p.Writable = true;
			return p;
		}

		protected override JsonObjectContract CreateObjectContract(Type t)
		{
			JsonObjectContract c = base.CreateObjectContract(t);
			c.DefaultCreator = () => New(t);	// as Unity: the parameterless constructor, else none at all
			c.DefaultCreatorNonPublic = false;
			return c;
		}
	}

	// A sprite, texture or clip named in the data: a blank placeholder of that name (the art is not here).
	class Blank : JsonConverter
	{
		public override bool CanConvert(Type t) => t == typeof(Sprite) || t == typeof(Texture2D) || t == typeof(AudioClip);
		public override bool CanWrite => false;
		public override object ReadJson(JsonReader r, Type t, object old, JsonSerializer s)
		{
			string n = (string)r.Value;
			if (n == null) return null;
			return t == typeof(Sprite) ? Sprite.Blank(n) : t == typeof(Texture2D) ? Texture2D.Blank(n) : (object)AudioClip.Blank(n);
		}
		public override void WriteJson(JsonWriter w, object v, JsonSerializer s) => throw new NotSupportedException();
	}
}
