using UnityEngine;
using System.Collections;

/// <summary>
/// Loading screen. It hides itself on Awake, and Show keeps it up until the load is done.
/// </summary>
public class UILoadingScript : MonoBehaviour {

	public static UILoadingScript Instance { get; private set; }

	void Awake () {
		Instance = this;
		gameObject.SetActive (false);
	}

	public void Show (AsyncOperation operation) {
		gameObject.SetActive (true);
		StartCoroutine (wait (operation));
	}

	IEnumerator wait (AsyncOperation operation) {
		while (!operation.isDone) {
			yield return null;
		}
		gameObject.SetActive (false);
	}
}
