/*
 * Lists the research the company can still start, lets the player start one with chosen employees
 * or abandon one in progress, and pauses the game while open. Each enable rebuilds the list:
 * refreshcontent2 clears the old nodes, filters available research and wires each node's button to
 * setDetail with its index into search. Starting goes through setDetail, which checks cash and
 * opens the employee picker, then goresearch2, which reads selectedresearch; both rely on search
 * not being rebuilt in between. Abandoning removes the progress entry, saves and rebuilds the
 * list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using System.Linq;

public class UIResearch2 : MonoBehaviour
{
    public Transform researchlist2;
    public Transform researchnode;
    public Transform detail;
    public Transform selectemployee;
    public Transform Notif;
    public Transform Confirm;

    List<Research> search = new List<Research>();
    int selectedresearch;

    void Awake()
    {
    }
    // Use this for initialization
    void Start()
    {
    }

    void OnEnable()
    {
        Time.timeScale = 0;
        GameManager.Instance.PauseGame ();
        refreshcontent2();
    }

    void refreshcontent2()
    {
        emptylist();
		// Keeps research whose name matches no entry in CompanyResearch; with three available and
		// one of them already finished, two remain.
		search = GameManager.GameInstance.CompanyProperties.AvailableResearch.Where (x => GameManager.GameInstance.CompanyProperties.CompanyResearch.Count<=0 || !GameManager.GameInstance.CompanyProperties.CompanyResearch.Any (d => d.name == x.name)).ToList ();
        if (search.Count < 1)
        {
            Notif.gameObject.SetActive(true);
            // With nothing left to list, the notice replaces the scroll area two levels above the
            // list container.
            researchlist2.parent.parent.gameObject.SetActive(false);
        }
        else
        {
            Notif.gameObject.SetActive(false);
            researchlist2.parent.parent.gameObject.SetActive(true);
            for (int i = 0; i < search.Count; i++)
            {
                Transform node = Instantiate(researchnode);
                setprop(node, search[i]);
                node.SetParent(researchlist2);
                node.localScale = new Vector3(1, 1, 1);
				if(GameManager.GameInstance.ResearchOnProgress.Any(x => x.ResearchID.name == search[i].name))
				{
					node.FindChild("Image").FindChild("ActButton").FindChild("Text").GetComponent<Text>().text = "Abandon";
				}
                node.FindChild("Image").FindChild("ActButton").GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
                // The for-loop variable is shared across iterations, so the listener captures this
                // copy; capturing i would give every button the final value of i.
                int index = i;

                if (GameManager.GameInstance.ResearchOnProgress.Any(x => x.ResearchID.name == search[i].name))
                {
                    node.FindChild("Image").FindChild("ActButton").FindChild("Text").GetComponent<Text>().text = "Abandon";
                    node.FindChild("Image").FindChild("ActButton").GetComponent<Button>().onClick.AddListener(() => setDetail(index,false));
                }
                else
                {
                    node.FindChild("Image").FindChild("ActButton").GetComponent<Button>().onClick.AddListener(() => setDetail(index,true));
                }
            }
        }

    }

    void emptylist()
    {
        // The count is read once and child 0 is destroyed each time; DestroyImmediate removes it
        // at once, so the next child moves to index 0, which a deferred Destroy would not do.
        for (int i = researchlist2.childCount, j = 0; j < i; j++)
        {
            DestroyImmediate(researchlist2.GetChild(0).gameObject);
        }
    }

    void setDetail(int index, bool check=true)
    {
        if (check)
        {
            // Cost must be strictly below cashtemp: with cashtemp 500, a research costing 500 is
            // refused with the warning.
            if (search[index]._cost < GameManager.Instance.cashtemp)
            {
                selectEmployee(search[index]);
                // Kept for goresearch2, which reads search at this index once employees are
                // chosen.
                selectedresearch = index;
            }
            else
            {
                GameManager.Instance.ShowWarning("Whoops. It looks like you don't have enough money. Try to do some contract work.");
            }
        }
        else
        {
            abandonresearch(index);
        }
    }

	void abandonresearch(int i)
	{
		GameManager.Instance.senddata ("ResearchAbandon", search [i].name);
        GameManager.Instance.playsongs(soundtype.locked);
		// Matching is by name, and only the first match is removed and cancelled; First throws if
		// no progress entry has this name.
		List<ResearchProggress> pr = GameManager.GameInstance.ResearchOnProgress.Where (x => x.ResearchID.name == search [i].name).ToList ();
		GameManager.GameInstance.ResearchOnProgress.Remove (pr.First ());
        pr.First().researchcancel();
        GameManager.Instance.UpdateProggress();
		GameManager.Instance.savegame ();
		// After the rebuild, the abandoned entry's button shows its price again and starts it when
		// clicked.
		refreshcontent2 ();
	}

    void setprop(Transform button, Research res)
    {
        button.FindChild("Name").GetComponent<Text>().text = res.Name;
        button.FindChild("Image").FindChild("ActButton").FindChild("Text").GetComponent<Text>().text = "$" + res._cost;
        button.FindChild("Desc").GetComponent<Text>().text = res.Description;
    }

    void OnDisable()
    {
        GameManager.Instance.ResumeGame();
        GameManager.Instance.deactiveallselectedbutton();
        // Restores the normal cursor with its hotspot at (21, 10) in the image.
        Cursor.SetCursor(GameProperties.Instance.customization.normalcursor, new Vector2(21, 10), CursorMode.Auto);
    }

    public void showdetail(Research research)
    {
        detail.gameObject.SetActive(true);
        detail.FindChild("ResearchName").GetComponent<Text>().text = research.Name;
        detail.FindChild("ResearchPrice").FindChild("Ammount").GetComponent<Text>().text = "$" + research._cost;
        detail.FindChild("ResearchDifficulty").FindChild("Ammount").GetComponent<Text>().text = "" + research.statValue;
        detail.FindChild("ResearchType").FindChild("Ammount").GetComponent<Text>().text = research.statType;
        detail.FindChild("ResearchDesc").GetComponent<Text>().text = research.Description;

        if (research.nextFeature.Length > 0)
        {
            detail.FindChild("Unlock").gameObject.SetActive(true);
            string unlock = string.Empty;
            // Each unlocked feature id becomes one "- Name" line, so ids for two features give two
            // lines.
            foreach (int a in research.nextFeature)
            {
                unlock += ("- " + DataStore.Instance.getFeaturebyID(a).Name + "\n");
            }
            detail.FindChild("Unlock").FindChild("Ammount").GetComponent<Text>().text = unlock;
        }
        else
        {
            detail.FindChild("Unlock").gameObject.SetActive(false);
        }
  
    }

    public void selectEmployee(Research res)
    {
        selectemployee.gameObject.SetActive(true);
        selectemployee.GetComponent<UIEmployeeResearchSelect2>().setDesc(res);
    }

    public void goresearch2()
    {
        // With no employee selected nothing happens and the panel stays open.
        if (selectemployee.GetComponent<UIEmployeeResearchSelect2>().GetSelectedEmployeeindex().Count > 0)
        {
            GameManager.Instance.senddata("ResearchBegin", search[selectedresearch].Name);

            // Cash is deducted here, not in setDetail, whose check compared against cashtemp.
            GameManager.GameInstance.CompanyProperties.Cash -= search[selectedresearch]._cost;

            GameManager.GameInstance.ResearchOnProgress.Add(new ResearchProggress(search[selectedresearch], selectemployee.GetComponent<UIEmployeeResearchSelect2>().GetSelectedEmployee()));
            foreach (int a in selectemployee.GetComponent<UIEmployeeResearchSelect2>().GetSelectedEmployeeindex())
            {
                // Each selected index addresses CompanyProperties.Employees directly; those
                // employees are marked unavailable with this activity label.
                GameManager.GameInstance.CompanyProperties.Employees[a].Available = false;
                GameManager.GameInstance.CompanyProperties.Employees[a].Activity = "Working On Research";
            }
            GameManager.Instance.UpdateProggress();

            // Hiding the panel runs OnDisable, which resumes the game.
            gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
