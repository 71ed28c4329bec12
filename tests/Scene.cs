// Shared by the tests: boots the game through the host's own code, and builds the part of a scene that a UI window
// looks up by name, so that the window's own code then runs for real.
using System;
using System.IO;
using System.Linq;
using NodeCanvas.Framework;
using NodeCanvas.StateMachines;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Scene
{
	static Scene()
	{
		Environment.SetEnvironmentVariable("GAME_DATA_DIR", Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId));
	}

	/// <summary>A fresh world with no saves, in the title scene.</summary>
	public static GameObject Title()
	{
		foreach (string f in Directory.GetFiles(Application.persistentDataPath)) File.Delete(f);
		return Boot.Start();
	}

	/// <summary>A new game in its first office, after its first frame.</summary>
	public static Game NewGame()
	{
		Title();
		Boot.NewGame("Ada Lovelace", "Ada's Company");
		return GameManager.GameInstance;
	}

	public static void Frames(int n = 1)
	{
		for (int i = 0; i < n; i++) Host.Step(Boot.FrameTime);
	}

	/// <summary>An object named name holding T, with the children that T finds: each "A/B/C" path, optionally
	/// followed by ":Text,Image" for the components of its last part. It is built inactive, then activated, so
	/// Awake and OnEnable see the children. parent places it beside the windows it looks for; a child of parent
	/// of that name (a placeholder the HUD already found) is used instead of a new object.</summary>
	public static T Window<T>(string name, Transform parent, params string[] children) where T : Component
	{
		return Window<T>(name, parent, null, children);
	}

	/// <summary>As Window, with wire setting the window's inspector fields before its Awake runs.</summary>
	public static T Window<T>(string name, Transform parent, Action<T> wire, params string[] children) where T : Component
	{
		Transform old = parent != null ? parent.FindChild(name) : null;
		GameObject go = old != null ? old.gameObject : new GameObject(name);
		go.SetActive(false);
		if (parent != null) go.transform.SetParent(parent, false);
		Add(go.transform, children);
		T t = go.AddComponent<T>();
		if (wire != null) wire(t);
		go.SetActive(true);
		return t;
	}

	/// <summary>Adds children by path under root, as Window does.</summary>
	public static void Add(Transform root, params string[] children)
	{
		foreach (string spec in children)
		{
			string[] part = spec.Split(':');
			Transform t = root;
			foreach (string n in part[0].Split('/'))
			{
				Transform c = t.FindChild(n);
				if (c == null)
				{
					c = new GameObject(n).transform;
					c.SetParent(t, false);
				}
				t = c;
			}
			if (part.Length > 1)
				foreach (string type in part[1].Split(','))
					t.gameObject.AddComponent(Type(type));
		}
	}

	static Type Type(string name)
	{
		return new[] { typeof(Game).Assembly, typeof(GameObject).Assembly }.SelectMany(a => a.GetTypes())
			.First(t => t.Name == name && typeof(Component).IsAssignableFrom(t));
	}

	/// <summary>The FSM running on a new FSMOwner, as NodeCanvas runs a graph.</summary>
	public static FSMOwner Owner(FSM fsm)
	{
		FSMOwner o = new GameObject("Event").AddComponent<FSMOwner>();
		o.graph = fsm;
		o.StartBehaviour();
		return o;
	}

	/// <summary>The game's event tasks run in order in one state of an FSM, which then moves on to "Done".</summary>
	public static FSMOwner Run(params ActionTask[] actions)
	{
		FSM fsm = new FSM();
		fsm.AddState("Run", actions);
		fsm.AddState("Done");
		fsm.AddTransition("Run", "Done", null);
		FSMOwner o = Owner(fsm);
		Scene.Frames(1);
		Assert.Equal("Done", o.currentStateName);
		return o;
	}
}
