/*
 * A clickable lamp that adds itself to GameManager.Lampcount while enabled. The first click plays
 * the lamp sound and broadcasts Clicked with truth through its parent's hierarchy. A timer hides
 * the lamp after disposedelay seconds if it was not clicked; after a click the same timer only
 * clears the lockout.
 */
using UnityEngine;

public class ClickObject : MonoBehaviour
{

    /// <summary>
    /// Seconds an unclicked lamp stays up, and also how long the post-click lockout lasts.
    /// </summary>
    public float disposedelay;
    float dispose;
    int truth;
    bool clicked;
    public bool start;

    // Use this for initialization
    void Start()
    {

    }

    public void setlamp(int condition)
    {
    }

    private void OnMouseDown()
    {
        // clicked blocks repeat clicks until Update clears it.
        if (!clicked)
        {
            GameManager.Instance.playsongs(soundtype.lamp);
            // BroadcastMessage reaches the parent and all of its descendants, this lamp included;
            // objects without a Clicked method are skipped.
            transform.parent.BroadcastMessage("Clicked", truth, SendMessageOptions.DontRequireReceiver);
            clicked = true;
            // Resetting the timer makes the lockout last a full disposedelay from the moment of
            // the click.
            dispose = 0;
        }
    }

    private void OnEnable()
    {
        // Enabling raises the count and disabling lowers it, and that includes the self-hide in
        // Update.
        GameManager.Instance.Lampcount++;
    }

    private void OnDisable()
    {
        GameManager.Instance.Lampcount--;
    }

    public void hidelamp()
    {
        transform.gameObject.SetActive(false);
    }

    void Update()
    {
        if (transform.gameObject.activeSelf)
        {
            dispose += Time.deltaTime;
        }

        // With disposedelay 2, an unclicked lamp hides at about 2 seconds. One clicked at 1.5
        // seconds is unlocked at 3.5 seconds and then hides at 5.5 seconds unless it is clicked
        // again.
        if (dispose > disposedelay && !clicked)
        {
            transform.gameObject.SetActive(false);
            dispose = 0;
        }
        else if (dispose > disposedelay)
        {
            clicked = false;
            dispose = 0;
        }
        else if (clicked)
        {
        }
    }
}
