/*
 * Adds a value to GameProperties' daypersecond through add, then pauses and resumes the game, and
 * each frame writes the rate into the child Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeEditor : MonoBehaviour {

	Transform text;

	// Use this for initialization
	void Awake () {
		text = transform.FindChild("Text");
	}

	public void add(float a)
	{
		GameProperties.Instance.daypersecond += a;
		GameManager.Instance.PauseGame ();
		GameManager.Instance.ResumeGame ();
	}

	void Start()
	{
	}

	void Update () {
		text.GetComponent<Text> ().text = GameProperties.Instance.daypersecond + "/day";
	
	}
}
