/*
 * Sets exitscreen when a trigger leaves an object named "LeftCollider" and enterscreen when it
 * leaves "RightCollider"; neither flag is cleared here.
 */
using UnityEngine;

public class chirupcollider : MonoBehaviour {

    public bool enterscreen;

    public bool exitscreen;

	void Start () {
	
	}
	
    void OnCollisionEnter2D(Collision2D collision)
    {

    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.name == "LeftCollider")
        {
            exitscreen = true;
        }
        if (collision.gameObject.name == "RightCollider")
        {
            enterscreen = true;
        }
    }

	void Update () {
	
	}
}
