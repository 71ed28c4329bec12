/*
 * Edits the game-speed setting. On enable it copies GameProperties.daypersecond into a working
 * value. editspeed changes that value within 0 to 10000 and refreshes the label, and Apply writes
 * it back, then pauses and resumes the game.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICommand : MonoBehaviour {
    private Transform speedtext;
    private float speedtemp;

    // Use this for initialization
    void Start () {
	}

    /// <summary>
    /// Looked up lazily, because OnEnable runs before Start and already calls refreshcontent.
    /// </summary>
    void init()
    {
        speedtext = transform.FindChild("Text");
    }

    void OnEnable()
    {
		speedtemp = GameProperties.Instance.daypersecond;
        refreshcontent();
    }

    public void refreshcontent()
    {
        if (speedtext == null) init();
		speedtext.GetComponent<Text>().text = "Date Delay : " + speedtemp + " Seconds";
    }

    public void Apply()
    {
		GameProperties.Instance.daypersecond = speedtemp;
        GameManager.Instance.PauseGame();
        GameManager.Instance.ResumeGame();
    }

    public void editspeed(int a)
    {
        speedtemp += a;
		// Clamped to 0 to 10000, so 3 with a step of -5 becomes 0.
		speedtemp = Mathf.Clamp(speedtemp,0,10000);
        refreshcontent();
    }

    // Update is called once per frame
    void Update () {
	}
}
