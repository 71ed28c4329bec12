/*
 * Only logs a short tag to the console on mouse enter, exit and hover. The 2D-suffixed methods are
 * not among Unity's built-in mouse messages, so they run only when called directly.
 */
using UnityEngine;

public class MarketShareNode : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}

    void OnMouseEnter()
    {
        Debug.Log("Enter");
    }

    void OnMouseExit()
    {
        Debug.Log("Exit");
    }

    void OnMouseOver()
    {
        Debug.Log("Over");
    }

    void OnMouseEnter2D()
    {
        Debug.Log("Enter2");
    }

    void OnMouseExit2D()
    {
        Debug.Log("Exit2");
    }

    void OnMouseOver2D()
    {
        Debug.Log("Over2");
    }

    // Update is called once per frame
    void Update () {
	}
}
