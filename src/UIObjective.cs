/*
 * Keeps a list of objective strings and shows one at a time, with a counter in the title and one
 * or two background layers that hint at more entries. init caches the child transforms and runs on
 * Start and on each level load. Every change moves pointer and calls checklayout to redraw, and
 * the panel hides itself when the list is empty.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;
using UnityEngine.UI;

public class UIObjective : MonoBehaviour {
	public List<string> objective = new List<string>();
	Transform title;
	Transform text;
	Transform shadow1;
	Transform shadow2;
	int pointer;
	// Use this for initialization
	void Awake () {
	}

	void Start(){
		init ();
	}

	void OnLevelWasLoaded(int level){
		init ();
	}
	void init(){
		pointer = 0;
		title = transform.FindChild("Content1").FindChild("Title");
		text = transform.FindChild("Content1").FindChild("Content").FindChild("Text");
		shadow1 = transform.FindChild("BG1");
		shadow2 = transform.FindChild("BG2");
		checklayout ();
	}

	public void addobjective(string a){
		// Duplicates are ignored; a new objective plays a sound and becomes the one shown.
		if (!objective.Any(x => x == a)) {
			GameManager.Instance.playsongs (soundtype.lamp);
			objective.Add (a);
			pointer = objective.Count - 1;
			checklayout ();
		} else {
			Debug.Log ("it's exist");
		}
	}

	public void removeobjective(string a){
		// List.Remove drops only the first match, so the loop repeats until every copy is gone.
		while (objective.Any(x => x == a)) {
			objective.Remove (a);
			pointer = 0;
			checklayout ();
		}
	}

	void checklayout(){
		if (title == null) {
			init ();
		}
		// A pointer past the end leaves the panel unchanged. Example: with 3 entries and pointer 1
		// the title reads "Objective (2/3)" and both layers are on.
		if (pointer >= 0 && title != null) {
			if (objective.Count == 0) {
				gameObject.SetActive (false);
			} else if (pointer < objective.Count) {
				gameObject.SetActive (true);
				shadow1.gameObject.SetActive (false);
				shadow2.gameObject.SetActive (false);
				text.GetComponent<Text> ().text = objective [pointer];
				if (objective.Count == 1) {
					title.GetComponent<Text> ().text = "Objective";
				} else {
					title.GetComponent<Text> ().text = "Objective ("+(pointer+1)+"/"+objective.Count+")";
					shadow1.gameObject.SetActive (true);
					if (objective.Count > 2) {
						shadow2.gameObject.SetActive (true);
					}
				}
			}
		} else {
			Debug.Log ("Failed to set objective");
		}

	}

	public void resetobjective(){
		objective = new List<string> ();
		pointer = 0;
		checklayout ();
	}

	public void changelayout(){
		// Wraps to the first objective after the last.
		pointer ++;
		if (pointer >= objective.Count) {
			pointer = 0;
		}
		checklayout ();
	}
}
