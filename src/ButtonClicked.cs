/*
 * Switches the colours of the child objects named "Image" and "Text" between two pairs of colours.
 * Enabling this object applies the second pair and disabling it applies the first.
 */
using UnityEngine;

public class ButtonClicked : MonoBehaviour {
    public Color textcolor1;
    public Color textcolor2;

    public Color imageColor1;
    public Color imageColor2;
	// Use this for initialization
	void Start () {
	
	}

    void OnEnable()
    {
        transform.FindChild("Image").GetComponent<UnityEngine.UI.Image>().color = imageColor2;
        transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().color = textcolor2;
    }

    void OnDisable()
    {
        transform.FindChild("Image").GetComponent<UnityEngine.UI.Image>().color = imageColor1;
        transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().color = textcolor1;
    }

	// Update is called once per frame
	void Update () {
        // The first pair is used while this object's own Image component is enabled and the second
        // pair while it is not. Update runs every frame, so from the first frame it overrides the
        // colours that OnEnable chose.
        if(GetComponent<UnityEngine.UI.Image>().enabled == true)
        {
            transform.FindChild("Image").GetComponent<UnityEngine.UI.Image>().color = imageColor1;
            transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().color = textcolor1;
        }
        else
        {
            transform.FindChild("Image").GetComponent<UnityEngine.UI.Image>().color = imageColor2;
            transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>().color = textcolor2;
        }
	}
}
