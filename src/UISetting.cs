/*
 * Settings panel that edits the music and effect volumes and their on/off flags on local copies.
 * OnEnable loads these from GameManager.GameSetting and pauses the game. applysetting writes them
 * back, calls updatevolsetting and closes the panel. Closing any other way keeps the stored
 * values, because the next OnEnable reloads them.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISetting : MonoBehaviour {
	float bgmtemp;
	float sfxtemp;
	public Transform bgmslider;
	public Transform sfxslider;
	bool sfxenable;
	bool bgmenable;
	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Only stores the value; nothing takes effect until applysetting.
	/// </summary>
	public void setbgm(float val){
		bgmtemp = val;
	}

	public void setsfx(float val){
		sfxtemp = val;
	}

	void initvalue(){
		bgmtemp = GameManager.GameSetting.Bgm;
		sfxtemp = GameManager.GameSetting.Sfx;
		bgmenable = GameManager.GameSetting.Bgmenable;
		sfxenable = GameManager.GameSetting.Sfxenable;
		bgmslider.GetComponent<Slider>().value = bgmtemp;
		sfxslider.GetComponent<Slider>().value = sfxtemp;
		// InputBlocker is drawn at full black alpha when the channel is enabled and at half alpha
		// when it is disabled; the toggles below follow the same rule.
		if (sfxenable) {
			sfxslider.parent.FindChild ("InputBlocker").GetComponent<Image> ().color = new Color (0, 0, 0, 1);
		} else {
			sfxslider.parent.FindChild ("InputBlocker").GetComponent<Image> ().color = new Color (0, 0, 0, 0.5f);
		}
		Debug.Log (bgmenable);
		if (bgmenable) {
			bgmslider.parent.FindChild ("InputBlocker").GetComponent<Image> ().color = new Color (0, 0, 0, 1);
		} else {
			bgmslider.parent.FindChild ("InputBlocker").GetComponent<Image> ().color = new Color (0, 0, 0, 0.5f);
		}
	}

	void OnEnable(){
		initvalue ();
		Time.timeScale = 0;
		GameManager.Instance.PauseGame ();
		GameManager.Instance.playsongs (soundtype.open);
	}

	void OnDisable(){
		GameManager.Instance.ResumeGame ();
		GameManager.Instance.playsongs (soundtype.open);
		GameManager.Instance.setCursor (0);
	}

	public void enabledisablesfx(){
		sfxenable = !sfxenable;
		if (sfxenable) {
			sfxslider.parent.FindChild ("InputBlocker").GetComponent<Image> ().color = new Color (0, 0, 0, 1);
		} else {
			sfxslider.parent.FindChild ("InputBlocker").GetComponent<Image> ().color = new Color (0, 0, 0, 0.5f);
		}
	}

	public void enabledisablebgm(){
		bgmenable = !bgmenable;
		if (bgmenable) {
			bgmslider.parent.FindChild ("InputBlocker").GetComponent<Image> ().color = new Color (0, 0, 0, 1);
		} else {
			bgmslider.parent.FindChild ("InputBlocker").GetComponent<Image> ().color = new Color (0, 0, 0, 0.5f);
		}
	}

	public void applysetting(){
		GameManager.GameSetting.Bgm = bgmtemp;
		GameManager.GameSetting.Sfx = sfxtemp;
		GameManager.GameSetting.Bgmenable = bgmenable;
		GameManager.GameSetting.Sfxenable = sfxenable;
		GameManager.Instance.updatevolsetting ();
		// Deactivating runs OnDisable, which resumes the game and resets the cursor.
		transform.gameObject.SetActive (false);
	}
	// Update is called once per frame
	void Update () {
	
	}
}
