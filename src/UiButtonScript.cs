/*
 * Makes a collider-based object act as a menu button. Hovering the mouse toggles an optional
 * Animator's Hover flag, and a click forwards eventtype to UITitleScript.doevent, but only while
 * NoActiveWindow is true.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;
using UnityEngine.SceneManagement;


public class UiButtonScript : MonoBehaviour
{

    public int eventtype;
    public UITitleScript _uiscript;
    // Use this for initialization
    void Start()
    {

    }

    void OnMouseEnter()
    {
        if (GetComponent<Animator>() != null)
            GetComponent<Animator>().SetBool("Hover", true);
    }

    void OnMouseExit()
    {
        if (GetComponent<Animator>() != null)
            GetComponent<Animator>().SetBool("Hover", false);
    }

    void OnMouseDown()
    {
        if (_uiscript.NoActiveWindow())
            _uiscript.doevent(eventtype);


    }


    void Update()
    {

    }
}
