/*
 * Drives an email popup that first shows a notification and, once the player opens it through
 * reademail, a panel with sender name, address, subject, avatar, body text and reply buttons.
 * Enabling the object sets timeScale to 0 and pauses the game, and every tween uses
 * SetUpdate(true) so it still plays. setContent fills the panel and decides whether a reply is
 * required. While one is, Close is ignored, and only setResponse, which reports the chosen index
 * to GameManager, hides the popup. Disabling resumes the game when no other window is open and
 * resets scales and alphas for the next showing.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIEmail : MonoBehaviour {
    private Transform SenderName;
    private Transform SenderAddress;
    private Transform SenderSubject;
    private Transform Content;
    private Transform Ava;
    private Transform[] Response;
    private Transform res;
    /// <summary>
    /// True while the shown email has reply options; setContent sets it and setResponse clears it,
    /// and while it is true Close does nothing.
    /// </summary>
    private bool needanswer ;
    // Use this for initialization
    void Awake() {
        init();
    }
    private void Start() {
       
    }
    private void init() {
        Transform Panel = transform.FindChild("Panel").FindChild("Content");

        SenderName = Panel.FindChild("Name");
        SenderAddress = Panel.FindChild("EmailSender");
        SenderSubject = Panel.FindChild("Subject");
        Ava = Panel.FindChild("Avatar").FindChild("Image");

        // res holds the body text under child 0 and the reply buttons from child 2 onward, so
        // children 0 and 1 are kept out of the Response array.
        res = Panel.FindChild("EmailContent").GetChild(0).GetChild(0);

        Content = res.GetChild(0).GetChild(0);

        // With, say, 5 children under res, the array gets 3 buttons, taken from children 2, 3 and
        // 4.
        Response = new Transform[res.childCount - 2];
        for (int i = 0; i < res.childCount - 2; i++) {
            Response[i] = res.GetChild(i + 2);
        }
    }

    public void setContent(string name, Sprite sp, string address, string[] response, string subject = "None", string content = "") {
        // Unity calls Awake only when the object first becomes active, so if setContent is called
        // before that, the references are looked up here on demand.
        if (SenderName == null) {
            init();
        }

        SenderName.GetComponent<Text>().text = "Name : " + name;
        SenderAddress.GetComponent<Text>().text = "Email Sender : " + address;
        SenderSubject.GetComponent<Text> ().text = "Subject : "+subject;
        Content.GetComponent<Text>().text = content;
        Ava.GetComponent<Image>().sprite = sp;
        // Each slot shows the matching reply text and slots past the end of response are hidden;
        // replies beyond the number of slots are not shown.
        for (int i = 0; i < Response.Length; i++) {
            if (response.Length > i) {
                Response[i].GetChild(0).GetComponent<Text>().text = response[i];
                Response[i].gameObject.SetActive(true);
            } else {
                Response[i].gameObject.SetActive(false);
            }
        }

        // With no replies the whole res container is hidden, body text included, and the email can
        // be closed freely.
        if (response.Length < 1) {
            res.gameObject.SetActive(false);
            needanswer = false;
        } else {
            res.gameObject.SetActive(true);
            needanswer = true;
        }
    }
    public void setResponse(int a) {
        GameManager.Instance.playsongs(soundtype.click);
        // Passes the clicked reply index on to GameManager; deactivating the object afterwards
        // runs OnDisable, which may resume the game.
        GameManager.Instance.seteventresponse(a,eventname.none);
        needanswer = false;
        gameObject.SetActive(false);
    }

    private void OnEnable() {
        // Freezes time before the tweens start; they run with SetUpdate(true), so the zero time
        // scale does not stop them.
        Time.timeScale = 0;

        transform.FindChild("Panel").gameObject.SetActive(false);
        transform.FindChild("Notif").gameObject.SetActive(true);

        GameManager.Instance.PauseGame();

        foreach (Image im in transform.FindChild("Notif").GetComponentsInChildren<Image>()) {
            // From() animates from alpha 0 up to the current alpha, which OnDisable resets to 1,
            // so each showing fades fully in.
            im.DOFade(0, 0.6f).From().SetUpdate(true);
        }
        foreach (Text im in transform.FindChild("Notif").GetComponentsInChildren<Text>()) {
            im.DOFade(0, 0.6f).From().SetUpdate(true);
        }
        // Overshoots to 1.1, then settlenotif brings it back to 1.
        transform.FindChild("Notif").DOScale(1.1f, 0.3f).SetUpdate(true).OnComplete(settlenotif);
    }
    private void settlenotif() {
        transform.FindChild("Notif").DOScale(1, 0.1f).SetUpdate(true);
    }
    public void reademail() {
        GameManager.Instance.playsongs(soundtype.buttonclick);
        transform.FindChild("Panel").gameObject.SetActive(true);
        foreach (Image im in transform.FindChild("Panel").GetComponentsInChildren<Image>()) {
            im.DOFade(0, 0.6f).From().SetUpdate(true);
        }
        foreach (Text im in transform.FindChild("Panel").GetComponentsInChildren<Text>()) {
            im.DOFade(0, 0.6f).From().SetUpdate(true);
        }
        transform.FindChild("Panel").DOScale(1.1f, 0.3f).SetUpdate(true).OnComplete(settlepanel);
    }
    private void settlepanel() {
        transform.FindChild("Panel").DOScale(1, 0.1f).SetUpdate(true);
    }
    private void OnDisable() {
        // Resumes only when no other window is still open, so closing this popup over another
        // window leaves the game paused.
        if (GameManager.Instance.noActiveWindow()) {
            GameManager.Instance.ResumeGame();
        }
        // Scale 0 and alpha 1 are the starting points that the next OnEnable and reademail tweens
        // expect.
        transform.FindChild("Notif").localScale = new Vector3(0, 0, 0);
        foreach (Image im in transform.FindChild("Notif").GetComponentsInChildren<Image>()) {
            im.color = new Color(im.color.r, im.color.g, im.color.b, 1);
        }
        foreach (Text im in transform.FindChild("Notif").GetComponentsInChildren<Text>()) {
            im.color = new Color(im.color.r, im.color.g, im.color.b, 1);
        }

        transform.FindChild("Panel").localScale = new Vector3(0, 0, 0);
        foreach (Image im in transform.FindChild("Panel").GetComponentsInChildren<Image>()) {
            im.color = new Color(im.color.r, im.color.g, im.color.b, 1);
        }
        foreach (Text im in transform.FindChild("Panel").GetComponentsInChildren<Text>()) {
            im.color = new Color(im.color.r, im.color.g, im.color.b, 1);
        }
        // Restores the normal cursor from GameProperties, with its hotspot at (21, 10).
        Cursor.SetCursor(GameProperties.Instance.customization.normalcursor, new Vector2(21, 10), CursorMode.Auto);
    }

    public void Close() {
        // Ignored while a reply is required, so the player has to pick one through setResponse.
        if (!needanswer)
            this.gameObject.SetActive(false);
    }
    // Update is called once per frame
    void Update() {

    }
}
