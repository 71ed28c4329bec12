using UnityEngine;

public class Clicked : MonoBehaviour {
    public bool clicked;
	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// Set on mouse release over this collider. It is never cleared here, so the reader resets it.
    /// </summary>
    void OnMouseUp()
    {
        clicked = true;
    }
	// Update is called once per frame
	void Update () {
	    
	}
}
