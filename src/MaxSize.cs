/*
 * Each LateUpdate, sets this object's LayoutElement preferred height from another RectTransform's
 * height. It does nothing while targetobject is null.
 */
using UnityEngine;
using UnityEngine.UI;

public class MaxSize : MonoBehaviour {

    public float maximumHeight = 250f;
    public bool diffcheckparent;
    public Transform targetobject;
    // Use this for initialization
    void Awake() {
        
    }

    // Use this for initialization
    void Start () {
	
	}

	// Update is called once per frame
	void LateUpdate () {
        if (targetobject != null) {
            // In this mode the parent's height is copied instead of targetobject's, and it is
            // written only when it differs.
            if (diffcheckparent) {
            
                if (this.transform.parent.GetComponent<RectTransform>().rect.height != this.GetComponent<LayoutElement>().preferredHeight)
                {
                    this.GetComponent<LayoutElement>().preferredHeight = this.transform.parent.GetComponent<RectTransform>().rect.height;
                }
                
            }
            else{
                // Otherwise targetobject's height is capped at maximumHeight. For example, 400
                // with the default 250 gives 250, while 180 stays 180.
                if (targetobject.GetComponent<RectTransform>().rect.height > maximumHeight) {
                    this.GetComponent<LayoutElement>().preferredHeight = maximumHeight;
                } else {
                    this.GetComponent<LayoutElement>().preferredHeight = targetobject.GetComponent<RectTransform>().rect.height;
                }
            }
        }
    }
}
