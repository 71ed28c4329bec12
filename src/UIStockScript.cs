/*
 * Draws a pie chart of shares as stacked radial-fill images under Panel/Chart, with one label per
 * wedge under Panel/Legend. Awake caches both sets of children by index, looping over the chart's
 * child count for both, so wedge i and label i belong together. setChart fills and shows the first
 * share.Length pairs, empties and hides the rest, then calls setlegendposition to turn each shown
 * label toward the middle of its wedge.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIStockScript : MonoBehaviour
{
    Transform[] _wedge;
    Transform[] _legend;

    void Awake()
    {
        _wedge = new Transform[transform.FindChild("Panel").FindChild("Chart").childCount];
        _legend = new Transform[transform.FindChild("Panel").FindChild("Legend").childCount];
        for (int i = 0; i < _wedge.Length; i++)
        {
            _wedge[i] = transform.FindChild("Panel").FindChild("Chart").GetChild(i);
            _legend[i] = transform.FindChild("Panel").FindChild("Legend").GetChild(i);
        }
    }

    void Start()
    {
        setChart(new float[] { 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f, 0.1f });
    }

    public void setChart(float[] share)
    {
        // Each wedge is filled to 1 minus the shares before it, so the stacked wedges each show
        // their own slice: with ten shares of 0.1, wedge 0 fills 1.0, wedge 1 fills 0.9, and so on
        // to wedge 9 at 0.1.
        float temp = 1;
        for(int i=0;i< share.Length;i++)
        {
            _wedge[i].GetComponent<Image>().fillAmount = temp;
            temp -= share[i];
            _legend[i].gameObject.SetActive(true);
        }
        for (int i = share.Length; i < _wedge.Length; i++)
        {
            _wedge[i].GetComponent<Image>().fillAmount = 0;
            _legend[i].gameObject.SetActive(false);
        }
        setlegendposition(share);
    }

    public void setlegendposition(float[] share)
    {
        float temp=0;
        float temp2=0;
        for (int i=0;i< share.Length; i++)
        {
            // temp sums degrees so far and temp2 ends as the middle angle of wedge i: with shares
            // of 0.1, wedge 0 spans 0–36 with middle 18, and wedge 1 spans 36–72 with middle 54.
            temp2 =share[i] * 360;
            temp += temp2;
            temp2 = temp - temp2/2;
            // Rotate adds to the label's current rotation instead of setting an absolute angle.
            _legend[i].Rotate(new Vector3(0, 0, temp2));
            // Past 180 degrees the text is flipped vertically and right-aligned. The extra 180
            // makes the Image's counter-rotation below turn it half a turn further.
            if (temp2>180)
            {
                temp2 += 180;
                _legend[i].FindChild("Image").FindChild("Text").localScale = new Vector3(1, -1, 1);
                _legend[i].FindChild("Image").FindChild("Text").GetComponent<Text>().alignment = TextAnchor.MiddleRight;
            }
            // Cancels the parent's rotation so the Image sits level, or turns it over when 180 was
            // added above.
            _legend[i].FindChild("Image").Rotate(new Vector3(0, 0, - temp2));

        }
    }

    void Update()
    {

    }
}
