// Stand-in for the Unity engine (objects, hierarchy, script lifecycle): not Unity; only what src/ calls, run by Host.Step.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string _name = "";
		public virtual string name { get => _name; set => _name = value; }

		static bool IsNull(Object o) => (object)o == null || o.destroyed;
		public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !IsNull(o);
		public override bool Equals(object o) => o == null ? destroyed : ReferenceEquals(this, o);
		public override int GetHashCode() => base.GetHashCode();
		public override string ToString() => name + " (" + GetType().FullName + ")";

		public static void Destroy(Object obj) { if (!IsNull(obj) && !Engine.pendingDestroy.Contains(obj)) Engine.pendingDestroy.Add(obj); }
		public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			// The root of the object's hierarchy is marked to be kept, whichever object in it is
			// passed; Unity keeps only root objects and warns when it is given a child.
			if (go != null) go.transform.root.gameObject.keep = true;
		}

		public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original);

		public static T FindObjectOfType<T>() where T : Object =>
			Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.comps).OfType<T>().FirstOrDefault();
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go?.transform;
		public override string name { get => go?.name; set => go.name = value; }
		public T GetComponent<T>() => go.GetComponent<T>();
		public T[] GetComponentsInChildren<T>() => go.GetComponentsInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive) => go.GetComponentsInChildren<T>(includeInactive);
		public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
		public void SendMessage(string m, object v = null, SendMessageOptions o = SendMessageOptions.RequireReceiver) => go.SendMessage(m, v, o);
		public void BroadcastMessage(string m, SendMessageOptions o) => go.BroadcastMessage(m, null, o);
		public void BroadcastMessage(string m, object v = null, SendMessageOptions o = SendMessageOptions.RequireReceiver) => go.BroadcastMessage(m, v, o);
	}

	public class Behaviour : Component
	{
		internal bool _enabled = true;
		public bool enabled
		{
			get => _enabled;
			set { if (_enabled == value) return; _enabled = value; if (this is MonoBehaviour mb && go != null && go.activeInHierarchy && mb.awoken) Engine.SetOn(mb, value); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, on;

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
		public void StopCoroutine(Coroutine routine) { if (routine != null && routine.owner == this) routine.Stop(); }
		internal void StopAllCoroutines() { foreach (Coroutine c in Engine.coroutines.Where(c => c.owner == this).ToList()) c.Stop(); }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal List<Component> comps = new List<Component>();
		internal bool active = true, keep;
		public Transform transform { get; private set; }
		public string tag { get; set; } = "Untagged";

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			// Every object's transform is a RectTransform here, so casting transform to
			// RectTransform, or calling GetComponent<RectTransform>(), always finds one; in Unity
			// a new object gets a plain Transform.
			transform = new RectTransform { go = this };
			comps.Add(transform);
			Engine.objects.Add(this);
			foreach (Type t in components) AddComponent(t);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value)
		{
			if (active == value || destroyed) return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy) Engine.Activate(this, !was);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform) || type == typeof(RectTransform)) return transform;
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (r.type != type && GetComponent(r.type) == null) AddComponent(r.type);
			Component c = (Component)Activator.CreateInstance(type);
			c.go = this;
			comps.Add(c);
			if (c is MonoBehaviour mb) { Engine.behaviours.Add(mb); if (activeInHierarchy) Engine.Wake(mb); }
			return c;
		}

		public T GetComponent<T>() { foreach (Component c in comps) if (c is T t) return t; return default; }
		public Component GetComponent(Type type) { foreach (Component c in comps) if (type.IsInstanceOfType(c)) return c; return null; }
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			Collect(list, includeInactive);
			return list.ToArray();
		}
		void Collect<T>(List<T> list, bool includeInactive)
		{
			if (!includeInactive && !activeInHierarchy) return;
			list.AddRange(comps.OfType<T>());
			foreach (Transform c in transform.children) c.gameObject.Collect(list, includeInactive);
		}
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
				if (t.gameObject.activeInHierarchy) { T c = t.gameObject.GetComponent<T>(); if (c != null) return c; }
			return default;
		}

		// An active object by name, or by a path of names from a root separated by '/'.
		public static GameObject Find(string name)
		{
			int s = name.TrimStart('/').IndexOf('/');
			if (s < 0) return Engine.objects.FirstOrDefault(g => g.name == name.TrimStart('/') && g.activeInHierarchy);
			string path = name.TrimStart('/');
			GameObject root = Engine.objects.FirstOrDefault(g => g.transform.parent == null && g.name == path.Substring(0, s) && g.activeInHierarchy);
			Transform t = root?.transform.Find(path.Substring(s + 1));
			return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
		}
		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws a
		/// UnityException.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);

		public void SendMessage(string m, object v = null, SendMessageOptions o = SendMessageOptions.RequireReceiver)
		{
			if (!Engine.Send(this, m, v) && o == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + m + " has no receiver!");
		}
		public void BroadcastMessage(string m, object v = null, SendMessageOptions o = SendMessageOptions.RequireReceiver)
		{
			bool any = false;
			foreach (Transform t in transform.GetComponentsInChildren<Transform>()) any |= Engine.Send(t.gameObject, m, v);
			if (!any && o == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + m + " has no receiver!");
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		internal Vector3 localEulerAngles { get; set; }

		public Transform parent { get => _parent; set => SetParent(value, true); }
		public Transform root => _parent == null ? this : _parent.root;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public IEnumerator GetEnumerator() { for (int i = 0; i < children.Count; i++) yield return children[i]; }

		internal Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);
		public Vector3 position
		{
			// World position ignores rotation: it is the parent's position plus the local position
			// scaled by the parent's lossy scale. A child at (1,0,0) under a parent at (2,0,0)
			// scaled 3 is at (5,0,0) whatever the parent's angles; Unity also rotates that offset
			// by the parent's rotation.
			get => _parent == null ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition);
			set => localPosition = _parent == null ? value : Div(value - _parent.position, _parent.lossyScale);
		}
		public Vector3 eulerAngles
		{
			// Angles are added axis by axis to the parent's, while Unity composes the rotations,
			// so the results agree only when every turn is about the same single axis.
			get => _parent == null ? localEulerAngles : _parent.eulerAngles + localEulerAngles;
			set => localEulerAngles = _parent == null ? value : value - _parent.eulerAngles;
		}
		static Vector3 Div(Vector3 a, Vector3 s) => new Vector3(s.x == 0 ? 0 : a.x / s.x, s.y == 0 ? 0 : a.y / s.y, s.z == 0 ? 0 : a.z / s.z);

		public void Translate(float x, float y, float z) => position += new Vector3(x, y, z);
		public void Translate(Vector3 v) => position += v;
		/// <summary>
		/// The angles are added to the local Euler angles; Unity composes the turn with the current
		/// rotation, which gives a different result once more than one axis is turned.
		/// </summary>
		public void Rotate(Vector3 euler) => localEulerAngles += euler;

		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == _parent) return;
			for (Transform t = p; t != null; t = t._parent) if (t == this) return;
			Vector3 pos = position, scale = lossyScale, euler = eulerAngles;
			bool was = go.activeInHierarchy;
			_parent?.children.Remove(this);
			_parent = p;
			p?.children.Add(this);
			if (worldPositionStays) { position = pos; eulerAngles = euler; localScale = p == null ? scale : Div(scale, p.lossyScale); }
			if (was != go.activeInHierarchy) Engine.Activate(go, !was);
		}

		// A direct child by name, or a path of names separated by '/'; inactive children count; null when absent.
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				if (t == null) return null;
				t = t.children.FirstOrDefault(c => c.name == part);
			}
			return t;
		}
		public Transform FindChild(string n) => Find(n);
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; } = new Vector2(100, 100);
		public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
		public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float s; public WaitForSeconds(float seconds) { s = seconds; } }
	public sealed class WaitForSecondsRealtime : YieldInstruction { internal float s; public WaitForSecondsRealtime(float time) { s = time; } }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		internal object wait;
		internal float until;
		internal int frame;
		internal List<Coroutine> waiters = new List<Coroutine>();

		internal void Stop() { done = true; Engine.coroutines.Remove(this); }

		// Runs until the next yield that waits (nested enumerators run at once), logging what the script throws.
		internal void Run()
		{
			while (!done)
			{
				IEnumerator e = stack.Peek();
				bool more;
				try { more = e.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); more = false; stack.Clear(); }
				if (done) return;
				if (!more)
				{
					if (stack.Count > 0) stack.Pop();
					if (stack.Count > 0) continue;
					Stop();
					foreach (Coroutine w in waiters.ToList()) if (!w.done) { w.wait = null; w.Run(); }
					return;
				}
				object y = e.Current;
				if (y is IEnumerator nested) { stack.Push(nested); continue; }
				frame = Time.frameCount;
				wait = y;
				if (y is WaitForSeconds ws) until = Time.time + ws.s;
				else if (y is WaitForSecondsRealtime wr) until = Time.unscaledTime + wr.s;
				else if (y is Coroutine c) { if (c.done) wait = null; else c.waiters.Add(this); }
				return;
			}
		}

		internal bool Ready()
		{
			if (frame >= Time.frameCount) return false;
			switch (wait)
			{
				case WaitForSeconds _: return Time.time >= until;
				case WaitForSecondsRealtime _: return Time.unscaledTime >= until;
				case Coroutine c: return c.done;
				case AsyncOperation op: return op.isDone;
				default: return true;
			}
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TextAreaAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute { internal Type type; public RequireComponent(Type requiredComponent) { type = requiredComponent; } }

	public class UnityException : Exception { }

	// The engine's bookkeeping: every object, script and coroutine, and the calls into the scripts.
	internal static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Object> pendingDestroy = new List<Object>();

		static readonly Dictionary<(Type, string), (MethodInfo m, int args)> methods = new Dictionary<(Type, string), (MethodInfo, int)>();
		static (MethodInfo m, int args) Method(Type t, string name)
		{
			if (methods.TryGetValue((t, name), out var found)) return found;
			MethodInfo m = null;
			for (Type b = t; b != null && m == null; b = b.BaseType)
				m = b.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && x.GetParameters().Length <= 1 && !x.IsGenericMethodDefinition).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
			return methods[(t, name)] = (m, m == null ? 0 : m.GetParameters().Length);
		}

		// Calls a script's message by name; an exception in it is logged and the caller goes on.
		internal static bool Call(MonoBehaviour mb, string name, object arg = null)
		{
			var (m, args) = Method(mb.GetType(), name);
			if (m == null) return false;
			try
			{
				object r = m.Invoke(mb, args == 1 ? new[] { arg } : null);
				if (r is IEnumerator e && !mb.destroyed) StartCoroutine(mb, e);
			}
			catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException ?? ex); }
			catch (ArgumentException ex) { Debug.LogException(ex); }
			return true;
		}

		internal static bool Send(GameObject g, string name, object arg)
		{
			bool any = false;
			foreach (MonoBehaviour mb in g.comps.OfType<MonoBehaviour>().ToList()) if (!mb.destroyed) any |= Call(mb, name, arg);
			return any;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!mb.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = mb };
			c.stack.Push(routine);
			coroutines.Add(c);
			c.Run();
			return c;
		}

		internal static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
			if (mb._enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) SetOn(mb, true);
		}

		internal static void SetOn(MonoBehaviour mb, bool on)
		{
			if (mb.on == on) return;
			mb.on = on;
			Call(mb, on ? "OnEnable" : "OnDisable");
		}

		// Runs Awake/OnEnable, or OnDisable and the end of coroutines, for a hierarchy whose activeInHierarchy changed.
		internal static void Activate(GameObject g, bool nowActive, bool root = true)
		{
			if (g.destroyed || (!root && !g.active)) return;
			foreach (MonoBehaviour mb in g.comps.OfType<MonoBehaviour>().ToList())
			{
				if (mb.destroyed || g.activeInHierarchy != nowActive) continue;
				if (nowActive) Wake(mb);
				else
				{
					if (mb.on) SetOn(mb, false);
					mb.StopAllCoroutines();
				}
			}
			foreach (Transform c in g.transform.children.ToList()) Activate(c.gameObject, nowActive, false);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject g)
			{
				// OnDisable runs for the whole hierarchy while it is still whole, as in the engine
				foreach (MonoBehaviour mb in g.GetComponentsInChildren<MonoBehaviour>(true)) if (mb.on) SetOn(mb, false);
				foreach (Transform c in g.transform.children.ToList()) DestroyNow(c.gameObject);
				foreach (Component c in g.comps.ToList()) if (!(c is Transform)) DestroyNow(c);
				g.transform._parent?.children.Remove(g.transform);
				g.transform._parent = null;
				g.transform.destroyed = true;
				g.destroyed = true;
				objects.Remove(g);
			}
			else if (obj is Transform t) DestroyNow(t.gameObject);
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb)
				{
					if (mb.on) SetOn(mb, false);
					mb.StopAllCoroutines();
					if (mb.awoken) Call(mb, "OnDestroy");
					behaviours.Remove(mb);
				}
				c.go?.comps.Remove(c);
				c.destroyed = true;
			}
			else obj.destroyed = true;
		}

		// Clones an object with its children and components; field values are copied as the engine serializes them,
		// references into the cloned hierarchy are pointed at their clones; Awake/OnEnable run after the copy.
		internal static Object Clone(Object original)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null)
			{
				var o = (Object)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(original.GetType());
				CopyFields(original, o, new Dictionary<Object, Object>());
				o.name = original.name + "(Clone)";
				return o;
			}
			var map = new Dictionary<Object, Object>();
			GameObject copy = Build(src, map);
			copy.name = src.name + "(Clone)";
			foreach (var pair in map) if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
			copy.transform.localPosition = src.transform.position;
			copy.transform.localScale = src.transform.lossyScale;
			copy.transform.localEulerAngles = src.transform.eulerAngles;
			foreach (var pair in map) if (pair.Key is GameObject s) ((GameObject)pair.Value).active = s.active;
			if (copy.activeInHierarchy) Activate(copy, true);
			return map[original];
		}

		static GameObject Build(GameObject src, Dictionary<Object, Object> map)
		{
			var g = new GameObject(src.name) { tag = src.tag, active = false };
			map[src] = g;
			Transform tr = g.transform;
			map[src.transform] = tr;
			foreach (Component c in src.comps)
			{
				if (c is Transform) continue;
				var n = (Component)Activator.CreateInstance(c.GetType());
				n.go = g;
				if (n is Behaviour b) b._enabled = ((Behaviour)c)._enabled;
				g.comps.Add(n);
				if (n is MonoBehaviour mb) behaviours.Add(mb);
				map[c] = n;
			}
			foreach (Transform child in src.transform.children)
			{
				GameObject cg = Build(child.gameObject, map);
				cg.transform._parent = tr;
				tr.children.Add(cg.transform);
				cg.transform.localPosition = child.localPosition; cg.transform.localScale = child.localScale; cg.transform.localEulerAngles = child.localEulerAngles;
			}
			return g;
		}

		static readonly Type[] baseTypes = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform) };
		static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth = 0)
		{
			for (Type t = from.GetType(); t != null && t != typeof(object) && !baseTypes.Contains(t); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool engineType = t.Assembly == typeof(Object).Assembly;
					if (f.IsInitOnly || f.IsNotSerialized || IsEvent(f.FieldType)) continue;
					if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (!engineType && !Serializable(f.FieldType)) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
				}
		}

		// Listeners added at run time are not serialized: a clone's events start empty.
		static bool IsEvent(Type t) { for (; t != null; t = t.BaseType) if (t.Namespace == "UnityEngine.Events") return true; return false; }

		static bool Serializable(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.Assembly == typeof(Object).Assembly
				|| (t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !t.IsGenericType && t.Namespace != "System");
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			switch (v)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out Object c) ? c : o;
				case string _: return v;
				case Array a:
					var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, depth), i);
					return na;
				case IList l when v.GetType().IsGenericType:
					var nl = (IList)Activator.CreateInstance(v.GetType());
					foreach (object e in l) nl.Add(CopyValue(e, map, depth));
					return nl;
			}
			Type t = v.GetType();
			if (t.IsValueType || depth >= 10 || t.Assembly == typeof(Object).Assembly) return v;
			object n = t.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(t) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
			CopyFields(v, n, map, depth + 1);
			return n;
		}
	}
}
