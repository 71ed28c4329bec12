/*
 * Pulses the alpha of whichever Image, Text or SpriteRenderer is on the object, without end. Start
 * sets the alpha to minvalue. fadein and fadeout then tween it toward maxvalue and minvalue over
 * delay seconds each, and each tween's completion starts the other. SetUpdate(true) runs the
 * tweens on unscaled time, so the pulse goes on while the time scale is zero.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class NotifAnimation : MonoBehaviour {

    /// <summary>
    /// Alpha values on the 0 to 1 scale; minvalue defaults to 0.
    /// </summary>
    public float minvalue;
    public float delay = 5f;
    public float maxvalue = 1f;
	// Use this for initialization
	void Start () {
        if(GetComponent<Image>()!=null)
            GetComponent<Image>().color = new Color(GetComponent<Image>().color.r, GetComponent<Image>().color.g, GetComponent<Image>().color.b,minvalue);
        if (GetComponent<Text>() != null)
            GetComponent<Text>().color = new Color(GetComponent<Text>().color.r, GetComponent<Text>().color.g, GetComponent<Text>().color.b, minvalue);
        if (GetComponent<SpriteRenderer>() != null)
            GetComponent<SpriteRenderer>().color = new Color(GetComponent<SpriteRenderer>().color.r, GetComponent<SpriteRenderer>().color.g, GetComponent<SpriteRenderer>().color.b, minvalue);
        fadein();
	}

    private void fadein()
    {
        // Only the components that are present get a tween; missing ones are skipped.
        if(GetComponent<Image>()!=null)
            GetComponent<Image>().DOFade(maxvalue, delay).SetUpdate(true).OnComplete(fadeout);
        if (GetComponent<Text>() != null)
            GetComponent<Text>().DOFade(maxvalue, delay).SetUpdate(true).OnComplete(fadeout);
        if (GetComponent<SpriteRenderer>() != null)
            GetComponent<SpriteRenderer>().DOFade(maxvalue, delay).SetUpdate(true).OnComplete(fadeout);

    }

    private void fadeout()
    {
        if (GetComponent<Image>() != null)
            GetComponent<Image>().DOFade(minvalue, delay).SetUpdate(true).OnComplete(fadein);
        if (GetComponent<Text>() != null)
            GetComponent<Text>().DOFade(minvalue, delay).SetUpdate(true).OnComplete(fadein);
        if (GetComponent<SpriteRenderer>() != null)
            GetComponent<SpriteRenderer>().DOFade(minvalue, delay).SetUpdate(true).OnComplete(fadein);
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
