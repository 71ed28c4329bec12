/*
 * Gives any window a pop-in when it is enabled. Each child Image and Text fades in from
 * transparent over 0.6 s on unscaled time, and the root scales to 1.1, then settles at 1.0. On
 * disable the scale goes to zero and alpha back to 1, so the next enable replays the animation.
 * Images named InputBlocker and texts named Placeholder are left alone.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class uianimation : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
        foreach (Image a in this.transform.GetComponentsInChildren<Image>())
        {
            if (a.name != "InputBlocker")
                a.DOFade(0f, 0.6f).From().SetUpdate(true);
        }
        foreach (Text a in this.transform.GetComponentsInChildren<Text>())
        {
            if (a.name != "Placeholder")
                a.DOFade(0f, 0.6f).From().SetUpdate(true);
        }

        transform.DOScale(1.1f, 0.3f).OnComplete(settle).SetUpdate(true);




    }

    private void settle()
    {

        transform.DOScale(1.0f, 0.1f).SetUpdate(true);
    }

    void OnDisable()
    {

        transform.localScale = new Vector3(0, 0, 0);
        foreach (Image a in this.transform.GetComponentsInChildren<Image>())
        {
            if (a.name != "InputBlocker")
                a.color = new Color(a.color.r, a.color.g, a.color.b, 1f);
        }
        foreach (Text a in this.transform.GetComponentsInChildren<Text>())
        {
            if (a.name != "Placeholder")
                a.color = new Color(a.color.r, a.color.g, a.color.b, 1f);
        }

    }
    // Update is called once per frame
    void Update()
    {

    }
}
