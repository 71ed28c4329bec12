/*
 * Shows an emoticon bubble above an employee for a while and then hides it.
 */
using UnityEngine;
using System.Collections;

public class EmoticonScript2 : MonoBehaviour {
	public Sprite[] emoticonlist;
	public Transform emoticon;
	public emot nextemot=emot.none;
	SpriteRenderer parent;
	// Use this for initialization
	void Start () {
		// Update reads this parent renderer, so the parent must have a SpriteRenderer.
		parent=transform.parent.GetComponent<SpriteRenderer>();
	}
	public void begin(){
		// A very bad mood is checked first and shows sprite 7; a bad mood shows sprite 6. Both
		// clear any queued nextemot.
		if(transform.parent.GetComponent<EmployeeBehavior>().isverybadmood){
			emoticon.GetComponent<SpriteRenderer>().sprite=emoticonlist[7];
			nextemot=emot.none;
		}else if(transform.parent.GetComponent<EmployeeBehavior>().isbadmood){
			emoticon.GetComponent<SpriteRenderer>().sprite=emoticonlist[6];
			nextemot=emot.none;
		}else{
			if(nextemot==emot.none){
				// The integer Range excludes its maximum, so the last two (mood) sprites are never
				// drawn; with 8 sprites the index is 0 to 5.
				emoticon.GetComponent<SpriteRenderer>().sprite=emoticonlist[Random.Range(0,emoticonlist.Length-2)];
			}else{
				// play, coffee and book map to sprites 3, 2 and 1 and clear the queue; any other
				// queued value leaves the sprite unchanged.
				switch(nextemot){
				case emot.play:
					emoticon.GetComponent<SpriteRenderer>().sprite=emoticonlist[3];
					nextemot=emot.none;
					break;
				case emot.coffee:
					emoticon.GetComponent<SpriteRenderer>().sprite=emoticonlist[2];
					nextemot=emot.none;
					break;
				case emot.book:
					emoticon.GetComponent<SpriteRenderer>().sprite=emoticonlist[1];
					nextemot=emot.none;
					break;
				}
			}
		}
		StartCoroutine(deactive());
	}

	IEnumerator deactive(){
		// The delay comes from the nearest EmployeeBehavior on this object or an ancestor.
		yield return new WaitForSeconds(GetComponentInParent<EmployeeBehavior>().spawndelay);
		// If an EmoticonAnimation2 is present it handles hiding; otherwise the object is
		// deactivated directly.
		if(GetComponent<EmoticonAnimation2>()!=null){
			GetComponent<EmoticonAnimation2>().dodisable();
		}else{
			gameObject.SetActive(false);
		}
		yield break;
	}
	// Update is called once per frame
	void Update () {
		// This runs every frame so the box and emoticon stay 10 and 11 sorting layers above the
		// parent as its order changes.
		transform.FindChild("Box").GetComponent<SpriteRenderer>().sortingOrder=parent.sortingOrder+10;
		emoticon.GetComponent<SpriteRenderer>().sortingOrder=parent.sortingOrder+11;
	}
}
