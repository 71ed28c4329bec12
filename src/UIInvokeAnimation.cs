using UnityEngine;
using UnityEngine.Events;

public class UIInvokeAnimation : MonoBehaviour {
	public UnityEvent invokeEvent;
	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Hook for animation events to fire the inspector-set invokeEvent.
	/// </summary>
	public void invoke(){
		if (invokeEvent != null) {
			invokeEvent.Invoke ();
		}
	}
	// Update is called once per frame
	void Update () {
	
	}
}
