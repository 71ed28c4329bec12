/*
 * Handles the continue action. If the first save slot has no date, it shows a notice. Otherwise it
 * runs a fade, waits the fade delay in real time and loads slot 0. Loading moves the chosen slot
 * to the front and opens the office scene matching the company ID, or "1stOffice" when none
 * matches.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;

public class UIContinue : MonoBehaviour {

    public Transform [] saveslot;
    public Transform notif;
    public Transform form;
    public Transform fade;



    public Transform inputblock;
    List<OfficeData> current;

    void Start() {

    }

    void OnEnable(){
		// A default Date in slot 0 is taken to mean there is no saved game to continue.
		if (SaveLoad.savedGames [0].Date == default(DateTime)) {

			notif.gameObject.SetActive (true);
			inputblock.gameObject.SetActive (true);
			form.gameObject.SetActive (false);
        } else {
			notif.gameObject.SetActive (false);
			form.gameObject.SetActive (false);
			inputblock.gameObject.SetActive (false);
			fade.GetComponent<UIFade> ().dofadein ();
            StartCoroutine(doload());


            
        }
    }

    IEnumerator doload(){
        // Realtime waiting keeps working even while Time.timeScale is 0.
        yield return new WaitForSecondsRealtime(GameProperties.Instance.fadedelay);
        loadgame(0);
    }

    /// <summary>
    /// Restores full alpha on the notice and form children for their next showing.
    /// </summary>
    void OnDisable(){
		foreach (Image i in notif.GetComponentsInChildren<Image>()) {
			i.color = new Color (i.color.r, i.color.g, i.color.b, 1);
		}

		foreach (Text t in notif.GetComponentsInChildren<Text>()) {
			t.color = new Color (t.color.r, t.color.g, t.color.b, 1);
		}
		foreach (Image i in form.GetComponentsInChildren<Image>()) {
			i.color = new Color (i.color.r, i.color.g, i.color.b, 1);
		}

		foreach (Text t in form.GetComponentsInChildren<Text>()) {
			t.color = new Color (t.color.r, t.color.g, t.color.b, 1);
		}
    }

	void tes(){
		form.DOScale (1f, 0.1f).SetUpdate(true);
	}

	void tes2(){
		notif.DOScale (1f, 0.1f).SetUpdate (true);
	}
    

    /// <summary>
    /// Shifts slots up by one to make room. With a = 2, [A,B,C] becomes [C,A,B], so the loaded game
    /// is now slot 0.
    /// </summary>
    public void loadgame(int a){
        Game temp = SaveLoad.savedGames[a];
        for (int i = a; i > 0; i--) {
            SaveLoad.savedGames[i] = SaveLoad.savedGames[i - 1];
        }
        SaveLoad.savedGames[0] = temp;
        // Finds the office whose officeID equals the current company's ID. The first match decides
        // the scene.
        current = DataStore.Instance.office.Where(x => x.officeID == GameManager.GameInstance.CompanyProperties.companyID).ToList();
        if (current.Count < 1){
            GameManager.Instance.LoadScene("1stOffice");
        }else{
            GameManager.Instance.LoadScene(current[0].officeScene);
        }
    }

    void Update () {


    }

}
