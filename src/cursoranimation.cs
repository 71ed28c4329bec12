/*
 * Bobs the object 20 units up and back from its start position forever, each tween starting the
 * next, on unscaled time so it keeps moving while paused.
 */
using UnityEngine;
using DG.Tweening;

public class cursoranimation : MonoBehaviour {

	Vector3 initpos;
	public float movedelay=0.2f;
	void Awake () {
		initpos = transform.position;
        goUp();
	}
	
	void goUp(){
        transform.DOMoveY(initpos.y + 20, movedelay).SetUpdate(true).OnComplete(goDown);
	}

	void goDown(){
        transform.DOMoveY(initpos.y, movedelay).SetUpdate(true).OnComplete(goUp);
	}

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
