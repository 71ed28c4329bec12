/*
 * Controls a moving scene object that can pick a random sprite, spline route or masking sheet, and
 * periodically pops up an emoticon above itself. Start passes waittime to splineMove when one is
 * attached and starts the emoticon loop. The emoticon bubble is child 0 and its icon is child 0 of
 * that; Update keeps both drawn just above the object.
 */
using UnityEngine;
using System.Collections;
using SWS;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;


public class UIObject : MonoBehaviour
{
	[Header("Sprite array, leave it null if rotateable")]
	public bool rotateable;
	public Sprite[] carsprite;
	public Sprite[] Emoticon;
	public int emoticondelay;

	[Header("Route array to randomize")]
	public PathManager[] route;

	[Header("Sprite array for masking randomize")]
	public string[] masking;

	[Header("splineMove Waittime Randomize")]
	public float waittime;
	Transform SpawnPosition;

	// Use this for initialization
	void Start()
	{
		if (GetComponent<splineMove> () != null)
		{
			GetComponent<splineMove> ().waittime = waittime;
		}
		StartCoroutine(showEmoticon());
	}

	public void changerandomsprite()
	{
		GetComponent<SpriteRenderer>().sprite = carsprite[Random.Range(0, carsprite.Length)];
	}

	public void changerandomroute()
	{
		GetComponent<splineMove>().SetPath(route[Random.Range(0, route.Length)]);
	}

	public void changerandommasking()
	{
		GetComponent<ReSkinAnimation>().spriteSheetName = masking[Random.Range(0, masking.Length)];
	}

	IEnumerator showEmoticon()
	{
		// An emoticondelay of 0 stops the loop; it is checked before each wait.
		while (emoticondelay != 0)
		{
			// Integer Random.Range excludes the max, so a delay of 3 waits 3 to 7 whole seconds.
			yield return new WaitForSeconds((float)Random.Range(emoticondelay, emoticondelay + 5));
			transform.GetChild(0).transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = Emoticon[Random.Range(0, Emoticon.Length)];
			transform.GetChild(0).gameObject.SetActive(true);
			// Each popup hides itself two seconds later on its own coroutine.
			StartCoroutine(HideEmoticon());
		}
	}

	IEnumerator HideEmoticon()
	{
		yield return new WaitForSeconds(2);
		transform.GetChild(0).gameObject.SetActive(false);
	}

	// Update is called once per frame
	void Update()
	{
		if (emoticondelay != 0)
		{
			// The bubble shares the object's sorting order and the icon sits one above it, so the
			// icon draws over the bubble.
			transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = GetComponent<SpriteRenderer>().sortingOrder;
			transform.GetChild(0).transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = GetComponent<SpriteRenderer>().sortingOrder + 1;
		}
	}
}
