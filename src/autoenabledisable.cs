/*
 * Resets timer to disabledelay whenever enabled and to enabledelay whenever disabled.
 */
using UnityEngine;

public class autoenabledisable : MonoBehaviour {
    public float disabledelay;
    public float enabledelay;
    public float timer;

    void OnEnable()
    {
		timer = disabledelay;
    }

    void OnDisable()
    {
		timer = enabledelay;
    }

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
