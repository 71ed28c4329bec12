/*
 * Moves UI selection with Tab. Forward tries the right neighbor then the one below, and Shift+Tab
 * tries left then up, using the navigation of the currently selected Selectable. When no valid
 * selection exists, Tab picks the first registered Selectable.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class KeyboardInput : MonoBehaviour {

	EventSystem eventSystem;

	// Use this for initialization
	void Start () {
		eventSystem = EventSystem.current;
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Tab)) {
			Selectable nextselectable = null;
			Selectable currentselectable = null;
			// A selected object that is inactive in the hierarchy is treated as no selection.
			if ( eventSystem.currentSelectedGameObject != null && eventSystem.currentSelectedGameObject.activeInHierarchy)
				currentselectable = eventSystem.currentSelectedGameObject.GetComponent<Selectable> ();

			if (currentselectable != null) {
				if (Input.GetKey (KeyCode.LeftShift) || Input.GetKey (KeyCode.RightShift)) {
					nextselectable = currentselectable.FindSelectableOnLeft ();
					if (nextselectable == null)
						nextselectable = currentselectable.FindSelectableOnUp ();

				} else {
					nextselectable = currentselectable.FindSelectableOnRight ();
					if (nextselectable == null)
						nextselectable = currentselectable.FindSelectableOnDown ();
				}
			}
			else if (Selectable.allSelectables.Count > 0)
			{
				// Selection starts from the first registered selectable. Nothing happens if none
				// are registered.
				nextselectable = Selectable.allSelectables [0];
			}

			// When no neighbor exists in either direction, the selection stays unchanged.
			if (nextselectable != null) {
				nextselectable.Select ();
			}
		}
	}
}
