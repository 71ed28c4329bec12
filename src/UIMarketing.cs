/*
 * Drives the marketing panel. Awake caches panel transforms, builds pointer enter and exit entries
 * that swap the cursor, and fills the ad list. OnEnable pauses the game and fades and scales the
 * panel in, with tweens set to ignore the zero time scale. OnDisable resumes the game and resets
 * scale and alpha for the next opening. setAds rebuilds ad nodes from DataStore's MarketingList
 * and pads them to four slots. selectEmployee hands the available employees to the hire list.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using SmartLocalization;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

public class UIMarketing : MonoBehaviour
{
	public Transform AdsParent, AdsNode, EmployeeParent, EmployeeNode;
	Transform _employeeListTransform, totalbudget, totalstats;
	/// <summary>
	/// The same two entry objects are added to every ad button's EventTrigger, so all buttons share
	/// one hover and one exit callback.
	/// </summary>
	EventTrigger.Entry entry = new EventTrigger.Entry(), entry2 = new EventTrigger.Entry();
    public int maxEmployee;

	// Use this for initialization
	void Awake()
	{
		_employeeListTransform = transform.FindChild("EmployeeList");
		totalbudget = transform.FindChild("MarketingTeamPanel").FindChild("TotalBudget").FindChild("Ammount");
		totalstats = transform.FindChild("MarketingTeamPanel").FindChild("TotalStats").FindChild("Ammount");
		entry.eventID = EventTriggerType.PointerEnter;
		entry.callback.AddListener(delegate { setcursor(1); });
		entry2.eventID = EventTriggerType.PointerExit;
		entry2.callback.AddListener(delegate { setcursor(0); });

		UpdateEmployeeList();
		setAds();
		settotalbudget();
	}

	// Use this for initialization
	void Start()
	{
	}

	void updateActiveMarketing()
	{
	}

	public void ActivateDisable(int a)
	{
	}

	void settotalbudget()
	{
	}

	void OnEnable()
	{
		// With time scale at zero, every tween here needs SetUpdate(true) to run.
		Time.timeScale = 0;
		GameManager.Instance.PauseGame();
		init();
        UpdateEmployeeList();
		updateActiveMarketing();

		foreach (var item in transform.FindChild("MarketingTeamPanel").GetComponentsInChildren<Image>())
		{
			// From() animates from alpha 0 up to each element's current alpha.
			item.DOFade(0, 0.6f).From().SetUpdate(true);
		}
		foreach (var item in transform.FindChild("MarketingTeamPanel").GetComponentsInChildren<Text>())
		{
			item.DOFade(0, 0.6f).From().SetUpdate(true);
		}
		// Scales up to 1.1 then settle brings it back to 1, giving a small overshoot on open.
		transform.FindChild("MarketingTeamPanel").DOScale(1.1f, 0.3f).OnComplete(settle).SetUpdate(true);
	}

	void settle()
	{
		transform.FindChild("MarketingTeamPanel").DOScale(1f, 0.1f).SetUpdate(true);
	}

	void OnDisable()
	{
		GameManager.Instance.ResumeGame();
		// Zero scale hides the panel until the next OnEnable scales it up. Alpha is restored to 1
		// because the From() fades use the current alpha as their end value, and a panel closed
		// mid-fade would otherwise open partly transparent.
		transform.FindChild("MarketingTeamPanel").localScale = new Vector3(0, 0, 0);

		foreach (var item in transform.FindChild("MarketingTeamPanel").GetComponentsInChildren<Image>())
		{
			item.color = new Color(item.color.r, item.color.g, item.color.b, 1);
		}
		foreach (var item in transform.FindChild("MarketingTeamPanel").GetComponentsInChildren<Text>())
		{
			item.color = new Color(item.color.r, item.color.g, item.color.b, 1);
		}
		// Restores the normal cursor in case the panel closes while a button is hovered.
		Cursor.SetCursor(GameProperties.Instance.customization.normalcursor, new Vector2(21, 10), CursorMode.Auto);
	}

	public void init()
	{
	}

	public void setAds()
	{
		removeAllAds();
		for (int i = 0; i < DataStore.Instance.MarketingList.Count; i++)
		{
			Transform newbtn = Instantiate(AdsNode);
			setAdsProperties(newbtn, DataStore.Instance.MarketingList[i]);
			newbtn.SetParent(AdsParent);
			newbtn.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
			// Copies i into a fresh local so each listener captures its own index rather than the
			// loop variable's final value.
			int a = i;
			newbtn.FindChild("ActButton").GetComponent<Button>().onClick.AddListener(() => { ActivateDisable(a); });

			EventTrigger EvTrigger = newbtn.FindChild("ActButton").GetComponent<EventTrigger>();
			EvTrigger.triggers.Add(entry2);
			EvTrigger.triggers.Add(entry);

		}

		// Adds blank nodes with zero y and z scale, so they draw nothing, until four nodes exist;
		// with four or more ads none are added.
		for (int i = DataStore.Instance.MarketingList.Count; i < 4; i++)
		{
			Transform newbtn = Instantiate(AdsNode);
			newbtn.SetParent(AdsParent);
			newbtn.GetComponent<RectTransform>().localScale = new Vector3(1, 0, 0);
		}
	}

	/// <summary>
	/// 0 normal, 1 hover, 2 drag, each with its own hotspot; any other value leaves the cursor
	/// unchanged.
	/// </summary>
	void setcursor(int cur)
	{
		switch (cur)
		{
			case 0:
				{
					Cursor.SetCursor(GameProperties.Instance.customization.normalcursor, new Vector2(21, 10), CursorMode.Auto);
				}
				break;
			case 1:
				{
					Cursor.SetCursor(GameProperties.Instance.customization.hovercursor, new Vector2(30, 0), CursorMode.Auto);
				}
				break;
			case 2:
				{
					Cursor.SetCursor(GameProperties.Instance.customization.dragcursor, Vector2.zero, CursorMode.Auto);
				}
				break;
		}
	}

	void removeAllAds()
	{
		// The count is read once, and child 0 is destroyed each time, because DestroyImmediate
		// removes the child at once and shrinks childCount and the indices.
		int length = AdsParent.childCount;
		for (int i = 0; i < length; i++)
		{
			DestroyImmediate(AdsParent.GetChild(0).gameObject);
		}
	}

	void setAdsProperties(Transform button, Marketing market)
	{
		button.FindChild("Name").GetComponent<Text>().text = market.name;
		button.FindChild("ActButton").FindChild("Text").GetComponent<Text>().text = "$" + market.dailyCost;
		button.FindChild("Desc").GetComponent<Text>().text = market.description;
		button.FindChild("Image").GetComponent<Image>().sprite = market.spriteImage;
	}

	public void UpdateEmployeeList()
	{
	}

	void removeAllEmployee()
	{
		int length = EmployeeParent.childCount;
		for (int i = 0; i < length; i++)
		{
			DestroyImmediate(EmployeeParent.GetChild(0).gameObject);
		}
	}

	/// <summary>
	/// Bars show Value/Max, so marketing 30 of 60 fills to 0.5; motivation text is rounded to a
	/// whole number.
	/// </summary>
	void setEmployProperties(Transform button, int employ)
	{
		button.FindChild("Name").GetComponent<Text>().text = GameManager.GameInstance.CompanyProperties.Employees[employ].Employeename;
		button.FindChild("Image").FindChild("CharacterImage").GetComponent<Image>().sprite = GameManager.GameInstance.CompanyProperties.Employees[employ].Avatar;
		button.FindChild("MarketingPoint").GetComponent<Text>().text = GameManager.GameInstance.CompanyProperties.Employees[employ].Stats["marketing"].Value + "/" + GameManager.GameInstance.CompanyProperties.Employees[employ].Stats["marketing"].Max;
		button.FindChild("MotivationPoint").GetComponent<Text>().text = Mathf.RoundToInt(GameManager.GameInstance.CompanyProperties.Employees[employ].Motivation.Value) + "/" + GameManager.GameInstance.CompanyProperties.Employees[employ].Motivation.Max;
		button.FindChild("MarketingBar").GetComponent<Image>().fillAmount = GameManager.GameInstance.CompanyProperties.Employees[employ].Stats["marketing"].Value / GameManager.GameInstance.CompanyProperties.Employees[employ].Stats["marketing"].Max;
		button.FindChild("MotivationBar").GetComponent<Image>().fillAmount = GameManager.GameInstance.CompanyProperties.Employees[employ].Motivation.Value / GameManager.GameInstance.CompanyProperties.Employees[employ].Motivation.Max;
	}

	void removeEmployee(int a)
	{
	}

	public void addEmployee()
	{
	}

	public void addEmployee2()
	{
	}

	public void selectEmployee()
	{
        GameManager.Instance.playsongs(soundtype.click);
        // Keeps only employees whose Available flag is true and passes them as a new list before
        // the hire list rebuilds.
        IEnumerable<Employee> employeeAvailable = from employ in GameManager.GameInstance.CompanyProperties.Employees
												  where employ.Available == true
												  select employ;
		_employeeListTransform.GetComponent<UIEmployeeHireSelect>().EmployeeGenerate = employeeAvailable.ToList<Employee>();
		_employeeListTransform.GetComponent<UIEmployeeHireSelect>().UpdateList();
	}

	// Update is called once per frame
	void Update()
	{

	}
}
