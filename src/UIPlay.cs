/*
 * Runs the new-game screen. On enable it fills the founder and company inputs with a generated
 * name. It then shows a notice when save slot 0 already holds a game, or the entry form with a
 * fade-and-bounce animation. The setters overwrite the generated values, and newgame writes them
 * into every save slot, fades the screen and loads the first office scene after a realtime delay.
 * The tweens use SetUpdate(true), so they play even while Time.timeScale is zero.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using DG.Tweening;

public class UIPlay : MonoBehaviour
{
    public Transform notif;
    public Transform form;
    public Transform fade;

    Transform comp;
    Transform found;
    Transform desc;

    string foundername;
    string companyname;
    string companydesc;

    // Use this for initialization
    void Awake()
    {
        if (form != null)
        {
            // All three inputs sit under form/Content/RightPanel; OnEnable writes the generated
            // names into the founder and company fields.
            comp = form.FindChild("Content").FindChild("RightPanel").FindChild("CompanyNameInput");
            found = form.FindChild("Content").FindChild("RightPanel").FindChild("FounderNameInput");
            desc = form.FindChild("Content").FindChild("RightPanel").FindChild("CompanyDescriptionInput");
        }

    }

    void Start()
    {
    }

    void OnEnable()
    {


        foundername = new RandomNameGenerator().CreateRandomGuyName().Replace("\"", string.Empty);
        foundername = GameManager.Instance.ToTitleCase (foundername);
        // Split() with no arguments breaks on whitespace, so a generated "alex reed" becomes "Alex
        // Reed" and the company "Alex's Company".
        companyname = foundername.Split ()[0]+"'s Company";

        found.GetComponent<InputField> ().text = foundername;
        comp.GetComponent<InputField> ().text = companyname;

        // A default Date marks slot 0 as empty; any other date means a game exists, so the notice
        // replaces the form.
        if (SaveLoad.savedGames [0].Date != default(DateTime)) {
			notif.gameObject.SetActive (true);
			form.gameObject.SetActive(false);
		} else {
            notif.gameObject.SetActive (false);
            form.gameObject.SetActive(true);
            foreach (Image a in form.GetComponentsInChildren<Image>())
            {
                // From() runs the fade from alpha 0 up to each element's current alpha.
                a.DOFade(0, 0.6f).From().SetUpdate(true);
            }
            foreach (Text a in form.GetComponentsInChildren<Text>())
            {
                a.DOFade(0, 0.6f).From().SetUpdate(true);
            }
            // Scales past full size, then settle brings it back to 1 for a small bounce.
            form.DOScale(1.1f, 0.3f).OnComplete(settle).SetUpdate(true);
        }
    }

    public void animate()
    {
        foreach (Image a in form.GetComponentsInChildren<Image>())
        {
            a.DOFade(0, 0.6f).From().SetUpdate(true);
        }
        foreach (Text a in form.GetComponentsInChildren<Text>())
        {
            a.DOFade(0, 0.6f).From().SetUpdate(true);
        }
        form.DOScale(1.1f, 0.3f).OnComplete(settle).SetUpdate(true);
    }

    void settle()
    {
        form.DOScale(1f, 0.1f).SetUpdate(true);
    }
    void tes2()
    {
        notif.DOScale(1f, 0.1f).SetUpdate(true);
    }
    void OnDisable()
    {
        // Alpha is reset to 1 because From() fades toward whatever alpha is current, so a fade cut
        // short by disabling would otherwise become the next fade's target.
        foreach (Image a in notif.GetComponentsInChildren<Image>())
        {
            a.color = new Color(a.color.r, a.color.g, a.color.b, 1);
        }
        foreach (Text a in notif.GetComponentsInChildren<Text>())
        {
            a.color = new Color(a.color.r, a.color.g, a.color.b, 1);
        }
        foreach (Image a in form.GetComponentsInChildren<Image>())
        {
            a.color = new Color(a.color.r, a.color.g, a.color.b, 1);
        }
        foreach (Text a in form.GetComponentsInChildren<Text>())
        {
            a.color = new Color(a.color.r, a.color.g, a.color.b, 1);
        }
    }

    public void setfoundername(string found)
    {
        foundername = found;
    }

    public void setcompanyname(string comp)
    {
        companyname = comp;
    }

    public void setcompanydesc(string comp)
    {
        companydesc = comp;
    }

    public void resetsavegame()
    {
        SaveLoad.resetsavegame();
    }

	public void newgame()
	{
        // Each slot gets its own new Game built from the current names; companydesc is still null
        // unless setcompanydesc ran.
        for (int a = 0; a < SaveLoad.savedGames.Count; a++)
		{
			SaveLoad.savedGames[a] = new Game(foundername, companyname, companydesc, 0);
		}
        fade.GetComponent<UIFade>().dofadein();
        StartCoroutine (doload ());

	}

	IEnumerator doload()
	{
		// WaitForSecondsRealtime keeps counting while Time.timeScale is zero, giving the fade-in
		// time to finish before the scene changes.
		yield return new WaitForSecondsRealtime (GameProperties.Instance.fadedelay);
		GameManager.Instance.LoadScene ("1stOffice");
	}

    void Update()
    {
		if ((Input.GetKeyDown (KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Return)) && form.gameObject.activeSelf) {
			newgame ();
		}
    }
}
