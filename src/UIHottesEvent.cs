/*
 * Shows a ranking popup that places the player's company among a list of companies, and pauses the
 * game while it is open. OnEnable stops time and fades and scales the panel in. OnDisable sets the
 * scale back to zero and every alpha back to full, so the next opening animates from the same
 * start. setcontent adds the player, sorts by value, finds the player's index and writes a window
 * of entries into the rows under content through setnode. testevent feeds it a fresh list from
 * GameProperties.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;
using System.Linq;

public class UIHottesEvent : MonoBehaviour {

	/// <summary>
	/// Zero-based index of the player's entry in the sorted list; the rank shown is one more.
	/// </summary>
	int playerrank;
	public Transform content;
	int milestone;
	/// <summary>
	/// Value given to the player's entry and later searched for to find it after sorting.
	/// </summary>
	double cvtemp;
	List<hottestcompanydata> comp;
	void OnEnable ()
	{
		Time.timeScale = 0;
		GameManager.Instance.PauseGame ();
		foreach(Image a in transform.FindChild("Panel").GetComponentsInChildren<Image>()){
			// From() makes each element start at alpha 0 and end at its current alpha, which
			// OnDisable resets to 1; SetUpdate(true) keeps the tween running while timeScale is 0.
			a.DOFade (0, 0.6f).From().SetUpdate(true);
		}

		foreach(Text a in transform.FindChild("Panel").GetComponentsInChildren<Text>()){
			a.DOFade (0, 0.6f).From().SetUpdate(true);
		}
		// Grows from the zero scale OnDisable leaves to 1.1, then settle brings it back to 1.
		transform.FindChild("Panel").DOScale(1.1f, 0.3f).OnComplete(settle).SetUpdate(true);
	}

	void settle(){
		transform.FindChild("Panel").DOScale(1, 0.1f).SetUpdate(true);
	}

	void OnDisable ()
	{
		GameManager.Instance.ResumeGame ();
		transform.FindChild("Panel").localScale = new Vector3 (0, 0, 0);
		foreach(Image a in transform.FindChild("Panel").GetComponentsInChildren<Image>()){
			a.color = new Color (a.color.r, a.color.g, a.color.b, 1);
		}

		foreach(Text a in transform.FindChild("Panel").GetComponentsInChildren<Text>()){
			a.color = new Color (a.color.r, a.color.g, a.color.b, 1);
		}
		Cursor.SetCursor (GameProperties.Instance.customization.normalcursor, new Vector2 (21, 10), CursorMode.Auto);
		GameManager.Instance.ResumeGame ();
	}

	public void setcontent(List<hottestcompanydata> hcompany, int rankmod = -1){
		playerrank = 1;
		cvtemp = GameManager.Instance.valuetemp;
		if (rankmod != -1) {
			hcompany = hcompany.OrderByDescending (x => x.companyvalue).ToList ();
			// The player gets one more than the value at that sorted index, so after insertion it
			// sorts just above that company and lands at index rankmod unless values tie.
			cvtemp = hcompany [rankmod].companyvalue+1;
		}

		// When rankmod is -1 this appends to the caller's own list.
		hcompany.Add (new hottestcompanydata(GameManager.GameInstance.CompanyProperties.CompanyName, cvtemp));
		hcompany = hcompany.OrderByDescending (x => x.companyvalue).ToList();
		for (int i = 0; i < hcompany.Count; i++) {
			// The first entry with an equal value is taken, so on a tie the match may be another
			// company.
			if (hcompany [i].companyvalue == cvtemp) {
				playerrank = i;
				break;
			}
		}
	
		if (playerrank == 0) {
			for (int i = 0; i < content.childCount; i++) {
				setnode (i, (i + 1) + "." + hcompany [i].companyname + " " + hcompany [i].companyvalue, i == 0);
			}
		} else if (playerrank == GameProperties.Instance.hottestcompanygenerate - 1) {
			for (int i = GameProperties.Instance.hottestcompanygenerate - content.childCount; i < GameProperties.Instance.hottestcompanygenerate; i++) {
				setnode (i - (GameProperties.Instance.hottestcompanygenerate - content.childCount), (i + 1) + "." + hcompany [i].companyname + " " + hcompany [i].companyvalue, i == GameProperties.Instance.hottestcompanygenerate-1);
			}
		} else if (playerrank >= GameProperties.Instance.hottestcompanygenerate) {
			for (int i = GameProperties.Instance.hottestcompanygenerate - content.childCount; i < GameProperties.Instance.hottestcompanygenerate; i++) {
				setnode (i - (GameProperties.Instance.hottestcompanygenerate - content.childCount), (i + 1) + "." + hcompany [i].companyname + " " + hcompany [i].companyvalue);
			}
			Debug.Log ("your company isn't included");
		} else {
			// milestone splits the generated count into bands. The band the rank falls in sets how
			// many rows sit above the player, capped at childCount - 3 so at least one row stays
			// below.
			milestone = GameProperties.Instance.hottestcompanygenerate / content.childCount;
			int startatt = 0;
			for (int i = 0; i < content.childCount - 2; i++) {
				if (playerrank < (i + 1) * milestone) {
					startatt = i;
					break;
				}
				startatt = i;
			}	
			// Example with 20 companies, 5 rows, milestone 4 and playerrank 6: startatt is 1, rows
			// 0 and 1 show indices 4 and 5, row 2 shows the player as rank 7, and rows 3 and 4
			// show indices 7 and 8.
			for (int i = 0; i <= startatt; i++) {
				setnode (i, playerrank - (startatt - i) + "." + hcompany [playerrank - (startatt - i) - 1].companyname + " " + hcompany [playerrank - (startatt - i) - 1].companyvalue);
			}
			setnode (startatt + 1, (playerrank + 1) + "." + hcompany [playerrank].companyname + " " + hcompany [playerrank].companyvalue, true);
			for (int i = 0; i < content.childCount - startatt-2; i++) {
				setnode (startatt + 2 + i, (playerrank + i + 2) + "." + hcompany [playerrank + i + 1].companyname + " " + hcompany [playerrank + i + 1].companyvalue);
			}
		}
	}

	/// <summary>
	/// Writes the text into the row's normal view; the selected view is filled and shown only for
	/// the highlighted row and hidden for every other row.
	/// </summary>
	public void setnode(int childindex, string textcontent, bool current = false){
		content.GetChild (childindex).FindChild ("Norm").FindChild ("Image").FindChild ("Text").GetComponent<Text> ().text = textcontent;
		if (current) {
			Debug.Log ("asgfagdsgsdg");
			content.GetChild (childindex).FindChild ("Selected").FindChild ("Image").FindChild ("Text").GetComponent<Text> ().text = textcontent;
		}
		content.GetChild(childindex).FindChild("Selected").gameObject.SetActive (current);
	}

	public void testevent(int rankmod){
		comp = GameProperties.Instance.getcompanylist (GameProperties.Instance.hottestcompanygenerate);
		setcontent (comp, rankmod);
	}
}
