/*
 * Picks the sprite for an employee's emoticon bubble each time the bubble is enabled, then hides
 * the bubble after the employee's spawndelay. Mood flags on the parent EmployeeBehavior take
 * priority over a requested emot. A requested emot is cleared once it has been shown, so the next
 * appearance falls back to a random pick. Update keeps the bubble and its icon drawn above the
 * parent sprite.
 */
using UnityEngine;
using System.Collections;

public class EmoticonScript : MonoBehaviour {

    public Sprite[] emoticonlist;

    public Transform emoticon;
    private SpriteRenderer parent;

    public emot nextemot;


	// Use this for initialization
	void Start () {
        parent = transform.parent.GetComponent<SpriteRenderer>();
	}

    void OnEnable()
    {
        // Sprite indices used here: 7 for very bad mood, 6 for bad mood, 3 for play, 2 for coffee
        // and 1 for book.
        if (transform.parent.GetComponent<EmployeeBehavior>().isverybadmood)
        {
            emoticon.GetComponent<SpriteRenderer>().sprite = emoticonlist[7];
            nextemot = emot.none;
        }
        else if (transform.parent.GetComponent<EmployeeBehavior>().isbadmood)
        {
            emoticon.GetComponent<SpriteRenderer>().sprite = emoticonlist[6];
            nextemot = emot.none;
        }
        else if (nextemot == emot.none)
        {
            // Integer Random.Range excludes its upper bound. With 8 sprites it picks index 0 to 5,
            // so it never picks the two mood sprites at 6 and 7.
            emoticon.GetComponent<SpriteRenderer>().sprite = emoticonlist[Random.Range(0, emoticonlist.Length -2)];
        }
        else
        {
            if (nextemot == emot.play)
            {
                emoticon.GetComponent<SpriteRenderer>().sprite = emoticonlist[3];
                nextemot = emot.none;
            }
            else if (nextemot == emot.coffee)
            {
                emoticon.GetComponent<SpriteRenderer>().sprite = emoticonlist[2];
                nextemot = emot.none;
            }
            else if (nextemot == emot.book)
            {
                emoticon.GetComponent<SpriteRenderer>().sprite = emoticonlist[1];
                nextemot = emot.none;
            }
        }
        // Hides after the parent's spawndelay, with the shrink animation when EmoticonAnimation2 is
        // present.
        StartCoroutine(deactive());
    }

    IEnumerator deactive()
    {
        // WaitForSeconds counts scaled time, unlike the bubble's own tweens.
        yield return new WaitForSeconds(GetComponentInParent<EmployeeBehavior>().spawndelay);
        if (GetComponent<EmoticonAnimation2>() != null)
        {
            GetComponent<EmoticonAnimation2>().dodisable();
        }
        else
        {
        gameObject.SetActive(false);
        }
    }
	
	// Update is called once per frame
	void Update () {
        // Offsets 10 and 11 put the bubble above the parent and the icon above the bubble. They
        // are recomputed every frame, so they follow any change to the parent's order.
        GetComponent<SpriteRenderer>().sortingOrder = parent.sortingOrder + 10;
        emoticon.GetComponent<SpriteRenderer>().sortingOrder = parent.sortingOrder + 11;
	}
}
