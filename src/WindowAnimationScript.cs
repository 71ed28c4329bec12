/*
 * Sets the animator's Season each frame from the game month: months 1 to 3 give 0, 4 to 6 give 1,
 * 7 to 9 give 2, 10 to 12 give 3; May gives 1.
 */
using UnityEngine;

public class WindowAnimationScript : MonoBehaviour {

    Animator anim;

    void Awake()
    {
        init();
    }

    void init()
    {
        anim = GetComponent<Animator>();
    }

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

		if (GameManager.Instance.Date.Month < 4)
        {
            anim.SetInteger("Season", 0);
        }
        else if (GameManager.Instance.Date.Month < 7)
        {
            anim.SetInteger("Season", 1);
        }
        else if (GameManager.Instance.Date.Month < 10)
        {
            anim.SetInteger("Season", 2);
        }
        else
        {
            anim.SetInteger("Season", 3);
        }
	}
}
