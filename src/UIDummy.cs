/*
 * Starts an async load of the serialized scene and hands the operation to UILoadingScript to show.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UIDummy : MonoBehaviour {

	[SerializeField]
	private string sceneToTransitionTo;

	public void Transition () {
		UILoadingScript.Instance.Show (SceneManager.LoadSceneAsync (sceneToTransitionTo));
	}

}
