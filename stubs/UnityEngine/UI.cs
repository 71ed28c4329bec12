// Stand-in for the Unity engine (UnityEngine.UI, .EventSystems, .Events): not Unity; only what src/ calls.
// UI components hold their values and fire their events; nothing is laid out or drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		readonly List<Action> calls = new List<Action>();
		public void AddListener(Action call) => calls.Add(call);
		public void Invoke() { foreach (Action a in calls.ToArray()) a(); }
	}

	public class UnityEvent<T0>
	{
		/// <summary>
		/// The listener is dropped and this class has no Invoke, unlike Unity's
		/// UnityEvent&lt;T0&gt;, which stores listeners and calls them when invoked.
		/// </summary>
		public void AddListener(Action<T0> call) { }
	}
}

namespace UnityEngine.EventSystems
{
	public class UIBehaviour : MonoBehaviour { }

	public class EventSystem : UIBehaviour
	{
		public static EventSystem current { get; set; }
		public GameObject currentSelectedGameObject { get; private set; }
		public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
		protected virtual void OnEnable() { current = this; }
		protected virtual void OnDisable() { if (current == this) current = null; }
	}

	public class BaseEventData { }
	public class PointerEventData : BaseEventData
	{
		public enum InputButton { Left }
		public InputButton button;
	}

	public interface IPointerDownHandler { }
	public interface IPointerEnterHandler { }
	public interface IPointerExitHandler { }

	public enum EventTriggerType { PointerEnter, PointerExit }

	public class EventTrigger : MonoBehaviour
	{
		public class TriggerEvent : Events.UnityEvent<BaseEventData> { }
		public class Entry
		{
			public EventTriggerType eventID;
			public TriggerEvent callback = new TriggerEvent();
		}
		public List<Entry> triggers = new List<Entry>();
	}
}

namespace UnityEngine.UI
{
	using UnityEngine.EventSystems;

	public class Graphic : UIBehaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
		public TextAnchor alignment;
		public int fontSize = 14;
	}

	public class Image : Graphic
	{
		public enum Type { Simple, Sliced }
		public Sprite sprite;
		public Type type;
		public float fillAmount = 1;
	}

	public class Selectable : UIBehaviour
	{
		public static List<Selectable> allSelectables = new List<Selectable>();
		public bool interactable = true;
		protected virtual void OnEnable() => allSelectables.Add(this);
		protected virtual void OnDisable() => allSelectables.Remove(this);
		public virtual void Select() => EventSystem.current?.SetSelectedGameObject(gameObject);
		// No layout: there is no neighbour to navigate to.
		public Selectable FindSelectableOnLeft() => null;
		public Selectable FindSelectableOnRight() => null;
		public Selectable FindSelectableOnUp() => null;
		public Selectable FindSelectableOnDown() => null;
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : Events.UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class Slider : Selectable
	{
		/// <summary>
		/// A plain field here: setting it neither clamps to the slider's range nor fires
		/// onValueChanged, as Unity's Slider.value property does.
		/// </summary>
		public float value;
	}

	public class Scrollbar : Selectable
	{
		public float value;
	}

	public class InputField : Selectable
	{
		public string text = "";
	}

	public class LayoutElement : UIBehaviour
	{
		public float minWidth = -1, preferredHeight = -1;
	}

	public class LayoutGroup : UIBehaviour
	{
		public RectOffset padding = new RectOffset();
	}
	public class HorizontalLayoutGroup : LayoutGroup { }
	public class GridLayoutGroup : LayoutGroup
	{
		public Vector2 cellSize = new Vector2(100, 100), spacing;
	}
}
