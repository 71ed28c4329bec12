// Stand-in for the Unity engine (the player's frame loop, Time, Input, scenes): not Unity; only what src/ calls,
// plus Host, the handle by which the host program and the tests drive frames and build scenes.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Host
	{
		// Builds a scene's objects; called by SceneManager.LoadScene(name) after the old scene's objects (not
		// DontDestroyOnLoad) are destroyed and the active scene's name is set; then OnLevelWasLoaded(int) is sent.
		public static Action<string> SceneBuilder;
		// Once per frame after Update (and coroutines), before LateUpdate.
		public static event Action Frame;
		internal static bool inFrame;

		// One frame: Time advances, pending Start()s, Update, coroutines, Frame, LateUpdate, end-of-frame Destroy,
		// a scene load asked for during the frame.
		public static void Step(float deltaTime)
		{
			Time.frameCount++;
			Time.unscaledDeltaTime = deltaTime;
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.unscaledTime += deltaTime;
			Time.time += Time.deltaTime;
			inFrame = true;
			try
			{
				SceneManager.Tick();
				for (int pass = 0; pass < 10; pass++)
				{
					var start = Engine.behaviours.Where(b => !b.started && b.on).ToList();
					if (start.Count == 0) break;
					foreach (MonoBehaviour mb in start) if (!mb.destroyed && !mb.started && mb.on) { mb.started = true; Engine.Call(mb, "Start"); }
				}
				foreach (MonoBehaviour mb in Engine.behaviours.ToList()) if (mb.started && mb.on && !mb.destroyed) Engine.Call(mb, "Update");
				foreach (Coroutine c in Engine.coroutines.ToList()) if (!c.done && c.Ready()) c.Run();
				if (Frame != null)
					foreach (Action a in Frame.GetInvocationList())
						try { a(); } catch (Exception ex) { Debug.LogException(ex); }
				foreach (MonoBehaviour mb in Engine.behaviours.ToList()) if (mb.started && mb.on && !mb.destroyed) Engine.Call(mb, "LateUpdate");
				while (Engine.pendingDestroy.Count > 0)
				{
					Object o = Engine.pendingDestroy[0];
					Engine.pendingDestroy.RemoveAt(0);
					Engine.DestroyNow(o);
				}
			}
			finally { inFrame = false; }
			SceneManager.Tick();
			Input.EndFrame();
		}

		// Steps frames of the given length until that much unscaled time has passed.
		public static void Advance(float seconds, float frame = 0.05f)
		{
			for (float t = 0; t < seconds - 1e-6f; t += frame) Step(Math.Min(frame, seconds - t));
		}

		// A fresh world: every object destroyed, Frame handlers cleared, Time at 0, scene "", Input cleared.
		public static void Reset()
		{
			foreach (GameObject g in Engine.objects.Where(g => g.transform.parent == null).ToList())
				try { Engine.DestroyNow(g); } catch (Exception ex) { Debug.LogException(ex); }
			Engine.objects.Clear(); Engine.behaviours.Clear(); Engine.coroutines.Clear();
			Engine.pendingDestroy.Clear();
			Frame = null;
			Time.time = Time.deltaTime = Time.unscaledTime = Time.unscaledDeltaTime = 0;
			Time.frameCount = 0;
			Time.timeScale = 1;
			SceneManager.Clear();
			Input.Clear();
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		internal static float unscaledTime { get; set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	// Input as the host sets it: a button pressed with SetMouseButton is "down" during the next frame; no key is pressed,
	// the mouse stays at (0, 0) and no axis moves.
	public static class Input
	{
		static readonly HashSet<int> mouseHeld = new HashSet<int>(), mouseDown = new HashSet<int>(), mouseUp = new HashSet<int>();
		public static Vector3 mousePosition { get; }

		public static bool GetKey(KeyCode key) => false;
		public static bool GetKeyDown(KeyCode key) => false;
		public static bool GetMouseButtonDown(int button) => mouseDown.Contains(button);
		public static bool GetMouseButtonUp(int button) => mouseUp.Contains(button);
		public static float GetAxis(string axisName) => 0;

		public static void SetMouseButton(int button, bool pressed)
		{
			if (pressed) { if (mouseHeld.Add(button)) mouseDown.Add(button); }
			else if (mouseHeld.Remove(button)) mouseUp.Add(button);
		}

		internal static void EndFrame() { mouseDown.Clear(); mouseUp.Clear(); }
		internal static void Clear() { EndFrame(); mouseHeld.Clear(); }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string scene;
		public bool isDone { get; internal set; }
		public float progress { get; internal set; }
		public bool allowSceneActivation { get; set; } = true;
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
		internal int buildIndex { get; set; }
	}

	public static class SceneManager
	{
		static Scene active = new Scene { name = "", buildIndex = -1 };
		static readonly List<string> indices = new List<string>();
		static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
		static string next;

		public static Scene GetActiveScene() => active;

		// Loads at once between frames; asked during a frame, the load happens at the end of that frame, as in the engine.
		public static void LoadScene(string sceneName)
		{
			if (Host.inFrame) next = sceneName; else Load(sceneName);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			var op = new AsyncOperation { scene = sceneName };
			loads.Add(op);
			return op;
		}

		internal static void Tick()
		{
			if (next != null && !Host.inFrame) { string n = next; next = null; Load(n); }
			foreach (AsyncOperation op in loads.ToList())
			{
				op.progress = 0.9f;
				if (!op.allowSceneActivation) continue;
				loads.Remove(op);
				if (Host.inFrame) { next = op.scene; op.isDone = true; op.progress = 1; }
				else { Load(op.scene); op.isDone = true; op.progress = 1; }
			}
		}

		static void Load(string sceneName)
		{
			foreach (GameObject g in Engine.objects.Where(g => g.transform.parent == null && !g.keep).ToList()) Engine.DestroyNow(g);
			if (!indices.Contains(sceneName)) indices.Add(sceneName);
			active = new Scene { name = sceneName, buildIndex = indices.IndexOf(sceneName) };
			try { Host.SceneBuilder?.Invoke(sceneName); } catch (Exception ex) { Debug.LogException(ex); }
			foreach (MonoBehaviour mb in Engine.behaviours.ToList()) if (mb.on && !mb.destroyed) Engine.Call(mb, "OnLevelWasLoaded", active.buildIndex);
		}

		internal static void Clear() { active = new Scene { name = "", buildIndex = -1 }; loads.Clear(); next = null; }
	}
}
