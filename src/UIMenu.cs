/*
 * On disable, resets the image of each child of parentbutton that has a Click component to state
 * 0.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class UIMenu : MonoBehaviour {
	public Transform parentbutton;
	// Use this for initialization
	void Start () {
	
	}

	void OnDisable(){
		for (int i = 0; i < parentbutton.childCount; i++) {
			if (parentbutton.GetChild (i).GetComponent<Click> () != null) {
				parentbutton.GetChild (i).GetComponent<Click> ().setimage (0);
			}
		}
	}
}
