using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Writes the build's Application.version into the Text on this object, once at Start.
/// </summary>
public class UiVersionScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
        gameObject.GetComponent<Text>().text = Application.version;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
