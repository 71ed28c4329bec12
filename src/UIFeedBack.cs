/*
 * Collects a name, email and message for feedback while the game is paused and forwards them to
 * GameManager.Instance.sendfeedback. Opening the window freezes time and clears the message box;
 * closing it resumes the game and restores the normal cursor.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIFeedBack : MonoBehaviour {
    string feedbackname,feedbackemail, feedbacktext;
    public Transform feedbacktexttransform;
    public Transform notif;
    public Transform notif2;

    public void setfeedbackname(string t)
    {
        feedbackname = t;
    }
    public void setfeedbackemail(string t)
    {
        feedbackemail = t;
    }
    public void setfeedbacktext(string t)
    {
        feedbacktext = t;
    }
    void OnEnable()
    {
        Time.timeScale = 0f;
        GameManager.Instance.PauseGame();
        notif.gameObject.SetActive(false);
        notif2.gameObject.SetActive(false);
        refreshcontent();
    }

    void OnDisable()
    {
        GameManager.Instance.ResumeGame();
        GameManager.Instance.setCursor(0);
    }
    void refreshcontent()
    {
        // Only the message is cleared on each opening; the name and email keep their earlier
        // values.
        feedbacktext = string.Empty;
        feedbacktexttransform.GetComponent<InputField>().text = string.Empty;
        feedbacktexttransform.FindChild("Placeholder").GetComponent<Text>().color = new Color(0, 0, 0, 0.5f);
    }

    public void sendfeedback()
    {
        // All three fields must be non-empty. notif confirms a send and notif2 reports missing
        // input.
        if (!string.IsNullOrEmpty(feedbackname) && !string.IsNullOrEmpty(feedbackemail) && !string.IsNullOrEmpty(feedbacktext))
        {
            GameManager.Instance.sendfeedback(feedbackname, feedbackemail, feedbacktext);
            notif.gameObject.SetActive(true);
        }
        else
            notif2.gameObject.SetActive(true);
    }
}
