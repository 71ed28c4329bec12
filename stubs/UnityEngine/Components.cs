// Stand-in for the Unity engine (services, assets, built-in components): not Unity; only what src/ calls.
// Components hold and report their state; nothing is drawn, heard or simulated.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) => Console.Out.WriteLine(message);
		public static void LogWarning(object message) => Console.Out.WriteLine("Warning: " + message);
		public static void LogError(object message) => Console.Out.WriteLine("Error: " + message);
		public static void LogException(Exception exception) => Console.Out.WriteLine("Exception: " + exception);
	}

	public enum RuntimePlatform { LinuxPlayer = 13 }
	public enum SystemLanguage { English = 10 }

	public static class Application
	{
		static string path;
		// The folder named by GAME_DATA_DIR, else ~/.companygame; created when missing.
		public static string persistentDataPath
		{
			get
			{
				if (path == null)
				{
					string env = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
					path = string.IsNullOrEmpty(env) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".companygame") : env;
				}
				Directory.CreateDirectory(path);
				return path;
			}
		}
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static SystemLanguage systemLanguage => SystemLanguage.English;
		public static string version => "1.0";
		public static void Quit() => Debug.Log("Application.Quit");
	}

	// UnityEngine.Random: seedable; Range(int, int) excludes max, Range(float, float) includes it.
	public static class Random
	{
		static System.Random rng = new System.Random();
		public static void InitState(int seed) => rng = new System.Random(seed);
		public static float value => rng.Next(0, 0x1000001) / (float)0x1000000;
		public static int Range(int min, int max) => min >= max ? min : rng.Next(min, max);
		public static float Range(float min, float max) => min + (max - min) * value;
	}

	public static class Resources
	{
		// Missing art: a blank placeholder named after the asset asked for.
		public static T Load<T>(string path) where T : Object
		{
			string name = path.Substring(path.LastIndexOf('/') + 1);
			if (typeof(T) == typeof(Sprite)) return (T)(Object)Sprite.Blank(name);
			if (typeof(T) == typeof(Texture2D)) return (T)(Object)Texture2D.Blank(name);
			if (typeof(T) == typeof(AudioClip)) return (T)(Object)AudioClip.Blank(name);
			return null;
		}
		public static T[] LoadAll<T>(string path) where T : Object => new T[0];
	}

	public enum CursorMode { Auto }
	public static class Cursor
	{
		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
	}

	public enum KeyCode { Tab = 9, Return = 13, Escape = 27, KeypadEnter = 271, RightShift = 303, LeftShift = 304 }
	public enum TextAnchor { MiddleRight }

	public class Texture2D : Object
	{
		public static Texture2D Blank(string name) => new Texture2D { name = name };
		public Color GetPixel(int x, int y) => Color.white;
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect textureRect;
		public Vector4 border;
		public static Sprite Blank(string name) => new Sprite { name = name, texture = Texture2D.Blank(name) };
	}

	public class AudioClip : Object
	{
		public static AudioClip Blank(string name) => new AudioClip { name = name };
	}

	// Plays nothing; holds the clip and whether it is playing.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void Pause() => isPlaying = false;
		public void UnPause() => isPlaying = clip != null;
		public void PlayOneShot(AudioClip clip) { }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";
		public Bounds bounds => new Bounds { center = transform.position };
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public struct Ray { }

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		// The first enabled camera tagged "MainCamera".
		public static Camera main => Engine.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
		public Vector3 ScreenToWorldPoint(Vector3 p) => p;
		public Vector3 ViewportToWorldPoint(Vector3 p) => p;
		public Ray ScreenPointToRay(Vector3 p) => new Ray();
	}

	public class Canvas : Behaviour
	{
		public static void ForceUpdateCanvases() { }
	}

	public interface ICanvasRaycastFilter { }

	public static class RectTransformUtility
	{
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			localPoint = screenPoint - (Vector2)rect.position;
			return true;
		}
	}

	// Animator: no clips play; it holds its integer parameters.
	public class Animator : Behaviour
	{
		readonly Dictionary<string, int> parameters = new Dictionary<string, int>();
		public void SetTrigger(string name) { }
		public void SetBool(string name, bool value) { }
		public void SetInteger(string name, int value) => parameters[name] = value;
		public int GetInteger(string name) => parameters.TryGetValue(name, out int i) ? i : 0;
	}

	public class Collider2D : Behaviour { }
	public class Collision2D { }

	public struct RaycastHit { public Vector3 point; }
	public struct RaycastHit2D
	{
		public Collider2D collider;
	}

	// No physics world: a ray hits nothing.
	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { hitInfo = default; return false; }
	}
	public static class Physics2D
	{
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) => default;
	}
}

namespace UnityEngine.AI
{
	// There is no navigation mesh, so it does not move.
	public class NavMeshAgent : Behaviour
	{
		public bool SetDestination(Vector3 target) => true;
	}
}

// src/ only names this namespace in a `using`; a namespace exists in an assembly only with a type in it.
namespace UnityEngine.SocialPlatforms { public interface ISocialPlatform { } }
