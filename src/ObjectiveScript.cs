/*
 * Cycles through GameManager.GameInstance.Objective by switching between two child panels, each
 * holding a Text as its first child. With more than one objective, each nexttext call plays a
 * click sound, hides the active panel and shows the other. It then advances pointer, wrapping
 * around, and writes that objective into the panel just shown. reset only rewinds pointer; it
 * leaves the shown panel and text unchanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class ObjectiveScript : MonoBehaviour {

    /// <summary>
    /// Index of the shown objective; it wraps to 0 at Objective.Count, so with 3 objectives it runs
    /// 0, 1, 2, 0.
    /// </summary>
    private int pointer = 0;

	// Use this for initialization
	void Start () {
	
	}

    public void reset()
    {
        pointer = 0;
    }

    public void nexttext()
    {
        // With zero or one objective nothing happens, not even the sound.
        if (GameManager.GameInstance.Objective.Count > 1)
        {
            GameManager.Instance.playsongs(soundtype.buttonclick);
            if (transform.GetChild(0).gameObject.activeSelf)
            {
                transform.GetChild(0).gameObject.SetActive(false);
                transform.GetChild(1).gameObject.SetActive(true);
                pointer++;
                if(pointer >= GameManager.GameInstance.Objective.Count)
                {
                    pointer = 0;
                }
                transform.GetChild(1).GetChild(0).GetComponent<Text>().text = GameManager.GameInstance.Objective[pointer];
            }
            else if (transform.GetChild(1).gameObject.activeSelf)
            {
                transform.GetChild(0).gameObject.SetActive(true);
                transform.GetChild(1).gameObject.SetActive(false);
                pointer++;
                if (pointer >= GameManager.GameInstance.Objective.Count)
                {
                    pointer = 0;
                }
                transform.GetChild(0).GetChild(0).GetComponent<Text>().text = GameManager.GameInstance.Objective[pointer];
            }
        }
    }

	// Update is called once per frame
	void Update () {
	
	}
}
