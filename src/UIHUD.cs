/*
 * Drives the in-game heads-up display and is the hub that opens, closes and locks the game's
 * windows. Awake caches every panel transform through init, and Start and OnLevelWasLoaded show or
 * hide the floor buttons depending on the scene. Each frame Update redraws date, cash, value and
 * users from GameManager, handles right-click closing, the Escape menu, scroll zoom and camera
 * panning. Most other methods forward to GameManager or a panel component, or toggle the
 * "Pressed", "Child", "Disabled" and "Notif" children under the button layout. init must run
 * before any of them, because they all use the cached fields.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;
using UnityEngine.SceneManagement;
using Newtonsoft.Json;
using DG.Tweening;

public class UIHUD : MonoBehaviour {
	/// <summary>
	/// Panel references filled by init. The cached panel names hold either a direct child of this
	/// HUD or a sibling under the same parent, and which one depends on the lookup in init.
	/// </summary>
	private Transform _date, _cash, _companyValue, _user, _pause, _hireTransform, _furnitureShopTransform, _researchTransform, _featureTransform, _marketShareTransform, _marketingTransform, _companyProfileTransform, _employeeListTransform, _vacationTranform, _trainingTransform, _marketShareButton, _gameOver, _result, objective, _messagebox, _chirup, _email, _buttonlayout, _buttonUp, _buttonDown, _log, _upgradeoffice, _featuretooltraining, _cashwarning, _contractwork, _warning, _graph, _tutorial,_menu, _fade, _feedback, _setting;
	[SerializeField]
	private Transform _parentList, _employeeparent, _dialogfield;
	[SerializeField]
	private Transform info;
	/// <summary>
	/// Begin dates that run parallel to the rows of _parentList, one per row except the last child.
	/// sortproggress orders rows by these dates.
	/// </summary>
	private DateTime[] proggress;
	[SerializeField]
	private Transform prop1, prop2, prop3;
	/// <summary>
	/// Rebuilt from scratch on each UpdateDebugger call, so events never pile up across calls.
	/// </summary>
	private string lasteventtext = string.Empty;
	/// <summary>
	/// Layer filter for the point raycast in setlockobject. Only colliders on these layers can open
	/// employee stats.
	/// </summary>
	public LayerMask clickable;
	/// <summary>
	/// While true, Update raises the alpha of the UnHide image each frame. hide clears it and
	/// resets the alpha to zero.
	/// </summary>
	public bool appear = false;
	/// <summary>
	/// Set by stopmusic and cleared by resumemusic before it is handed to GameManager.resumemusic.
	/// </summary>
	bool stopped = false;

	// Use this for initialization
	void Awake()
	{
		// Runs in Awake so every cached transform exists before Start or any other script calls
		// into the HUD.
		init();
	}

	/// <summary>
	/// Makes every Text under the HUD's parent one point larger per call. There is no upper limit,
	/// so repeated calls keep growing the font.
	/// </summary>
	public void extend()
	{
		foreach(Text t in transform.parent.GetComponentsInChildren<Text>())
		{
			t.fontSize += 1;
		}
	}

	/// <summary>
	/// Counterpart of extend, one point smaller per Text. There is no lower bound here, so only the
	/// Text component limits how small it gets.
	/// </summary>
	public void Shrink()
	{
		foreach (Text t in transform.parent.GetComponentsInChildren<Text>())
		{
			t.fontSize -= 1;
		}
	}

	/// <summary>
	/// Looks up each panel by exact name with FindChild, which returns null when a name is not
	/// found. A renamed object therefore fails only later, when a method dereferences it.
	/// </summary>
	public void init()
	{
		// Each info entry such as Date or Cash keeps its display Text in an "Ammount" child.
		_date = info.FindChild("Date").FindChild("Ammount");
		_cash = info.FindChild("Cash").FindChild("Ammount");
		_companyValue = info.FindChild("CompanyValue").FindChild("Ammount");
		_user = info.FindChild("User").FindChild("Ammount");
		objective = transform.FindChild("Objective");
		_hireTransform = transform.parent.FindChild("Hire");
		_contractwork = transform.parent.FindChild("ContractWork");
		_furnitureShopTransform = transform.parent.FindChild("Furniture Shop");
		_researchTransform = transform.parent.FindChild("Research");
		_featureTransform = transform.parent.FindChild("Feature");
		_marketingTransform = transform.parent.FindChild("Marketing");
		_companyProfileTransform = transform.parent.FindChild("Company Profile");
		_fade = transform.parent.FindChild("Fade");
		_employeeListTransform = transform.parent.FindChild("EmployeeList");
		_vacationTranform = transform.parent.FindChild("Vacation");
		_trainingTransform = transform.parent.FindChild("Training");
		_featuretooltraining = transform.parent.FindChild("FeatureToolTraining");
		_marketShareTransform = transform.parent.FindChild("MarketShare");
		_marketShareButton = transform.FindChild("MarketShare");
		_gameOver = transform.parent.FindChild("GameOver");
		_pause = transform.FindChild("PauseButton");
		// Result and Messagebox are set through their properties and not through the backing
		// fields, so any logic added to those setters also runs here.
		Result = transform.parent.FindChild("Result");
		Messagebox = transform.parent.FindChild("MessageBox");
		_cashwarning = transform.parent.FindChild("Notif");
		_log = transform.FindChild("Log");
		_warning = transform.FindChild("Log2");
		_graph = transform.FindChild("UserGraph");
		_chirup = transform.FindChild("Chirup");
		_email = transform.parent.FindChild("Mail");
		_upgradeoffice = transform.parent.FindChild("UpgradeConfirm");
		_buttonlayout = transform.FindChild("ButtonLayout");
		_tutorial = transform.parent.FindChild("Tutorial");
		_menu = transform.parent.FindChild("Menu");
		_feedback = transform.parent.FindChild("Feedback");
		_setting = transform.parent.FindChild("Setting");

		// The array has one slot fewer than _parentList has children, so the last child is never
		// used as an activity row. For example, 8 children give 7 rows.
		proggress = new DateTime[_parentList.childCount-1];
		_buttonDown = transform.FindChild("ButtonDown");
		_buttonUp = transform.FindChild("ButtonUp");;
	}
	
	void Start()
	{
		// The up and down buttons are shown only in the "4thOffice" scene. OnLevelWasLoaded
		// repeats this check for scenes loaded later.
		if (SceneManager.GetActiveScene().name.Equals("4thOffice"))
		{
			_buttonUp.gameObject.SetActive(true);
			_buttonDown.gameObject.SetActive(true);
		}
		else
		{
			_buttonUp.gameObject.SetActive(false);
			_buttonDown.gameObject.SetActive(false);
		}
		// Fills the music label and the SFX volume text and the debug panels once, because Update
		// does not refresh them.
		updatesongs();
		updatevol();
		UpdateDebugger();
	}

	public void reloadScene()
	{
		GameManager.Instance.reloadScene();
	}

	public bool dialogueend()
	{
		// A dialogue counts as finished as soon as its field object is inactive.
		return !_dialogfield.gameObject.activeSelf;
	}

	public void showwarning()
	{
		_warning.GetComponent<UILog>().begin();
	}

	public void hidewarning()
	{
		_warning.GetComponent<UILog>().Hide();
	}

	public void updategraph()
	{
		_graph.GetComponent<UIUserGraph>().updategraph();
	}

	/// <summary>
	/// Unity calls this after a scene load. It repeats the check from Start because this object may
	/// survive a scene change.
	/// </summary>
	void OnLevelWasLoaded()
	{
		if (SceneManager.GetActiveScene().name.Equals("4thOffice"))
		{
			_buttonUp.gameObject.SetActive(true);
			_buttonDown.gameObject.SetActive(true);
		}
		else
		{
			_buttonUp.gameObject.SetActive(false);
			_buttonDown.gameObject.SetActive(false);
		}
	}

	public void fadein()
	{
		// Without a Fade object under the parent, both fade calls do nothing.
		if (_fade != null)
		{
			// The fade object is activated before dofadein, whereas fadeout assumes it is already
			// active.
			_fade.gameObject.SetActive(true);
			_fade.GetComponent<UIFade>().dofadein();
		}
	}

	public void resetsavegame()
	{
		GameManager.Instance.resetsave();
	}

	public void fadeout()
	{
		if (_fade != null)
		{
			_fade.GetComponent<UIFade>().dofadeout();
		}
	}

	public void addcash(int a)
	{
		// Adds the money and then reports the action through GameManager.senddata under the
		// "SecretButton" and "Add cash" labels.
		GameManager.Instance.Addcash(a);
		GameManager.Instance.senddata("SecretButton","Add cash");
	}

	/// <summary>
	/// Called every frame by Update. It formats the game date and the cached cash, value and user
	/// counts, and the counts are shortened by GameManager.shortenNumber.
	/// </summary>
	void updateInfo()
	{
		// The week is ceil(day/7), clamped to 0..4. For example, day 15 gives ceil(2.14) = 3, so
		// W3, and day 29 gives ceil(4.14) = 5, which is clamped to W4.
		_date.GetComponent<Text>().text = "Y"+GameManager.GameInstance.Date.Year + " M"+GameManager.GameInstance.Date.Month+ " W" + Mathf.Clamp(Mathf.CeilToInt((float)GameManager.GameInstance.Date.Day / 7f),0,4);
		_cash.GetComponent<Text>().text = "$"+GameManager.Instance.shortenNumber(GameManager.Instance.cashtemp);
		_companyValue.GetComponent<Text>().text = "$" + GameManager.Instance.shortenNumber(GameManager.Instance.valuetemp);
		_user.GetComponent<Text>().text = ""+GameManager.Instance.shortenNumber(GameManager.Instance.usertemp);
	}

	/// <summary>
	/// 0 is the normal cursor, 1 the hover cursor and 2 the drag cursor, each with its own hotspot
	/// offset. Any other value leaves the cursor as it is.
	/// </summary>
	public void setcursor(int cur)
	{
		switch (cur)
		{
			case 0:
				Cursor.SetCursor(GameProperties.Instance.customization.normalcursor, new Vector2(21f, 10f), CursorMode.Auto);
				break;
			case 1:
				Cursor.SetCursor(GameProperties.Instance.customization.hovercursor, new Vector2(30f, 0f), CursorMode.Auto);
				break;
			case 2:
				Cursor.SetCursor(GameProperties.Instance.customization.dragcursor, Vector2.zero, CursorMode.Auto);
				break;
		}
		
	}

	/// <summary>
	/// Writes each country's name and market share index by index to the log. Country[i] and
	/// getmarketshare(i) must line up.
	/// </summary>
	public void printmarketshare()
	{
		for(int i = 0; i < GameManager.GameInstance.Country.Length; i++)
		{
			Debug.Log(GameManager.GameInstance.Country[i].name);
			Debug.Log(GameManager.GameInstance.CompanyProperties.getmarketshare(i));
		}
	}

	/// <summary>
	/// Does not show the box itself. It queues the message in GameProggress, which decides when it
	/// appears.
	/// </summary>
	public void ShowMessage(string content = "", string title = "Notification", int priority = 0, Sprite image = null, string[] choice = null, Employee gen = null, eventname ev = eventname.none, int sound = 0)
	{
		GameProggress.Instance.addmessagebox(content, title, priority, image, choice, gen, ev, sound);
	}
	public void showEmail(string name, Sprite sp, string address, string[] response, string subject = "None", string content = "")
	{
		// The email content is set before the panel is activated.
		_email.GetComponent<UIEmail>().setContent(name, sp, address, response,subject,content);
		_email.gameObject.SetActive(true);
	}

	/// <summary>
	/// Closes every dropdown in the button layout. Each child must have a "Pressed" child, while
	/// the "Child" submenu is optional.
	/// </summary>
	public void deactiveallselectedbutton()
	{
		foreach(Transform child in _buttonlayout)
		{
			child.FindChild("Pressed").gameObject.SetActive(false);
			if(child.FindChild("Child") != null)
			{
				child.FindChild("Child").gameObject.SetActive(false);
			}
		}
	}

	public Transform Result
	{
		get
		{
			return _result;
		}

		set
		{
			_result = value;
		}
	}
	public Transform Messagebox
	{
		get
		{
			return _messagebox;
		}

		set
		{
			_messagebox = value;
		}
	}

	/// <summary>
	/// Only sets the flag. Update then fades the UnHide image in over the next frames.
	/// </summary>
	public void reveal()
	{
		appear = true;
	}

	public void hide()
	{
		appear = false;
		// Sets the alpha to zero at once, so a later reveal fades in from fully transparent.
		Image i = transform.FindChild("UnHide").FindChild("Image").GetComponent<Image>();
		i.color = new Color(i.color.r, i.color.g, i.color.b, 0);
	}

	public void refreschcontract()
	{
		GameManager.Instance.refreshcontract(false);
	}

	/// <summary>
	/// Fills the activity rows in three passes: features first, then research, then contracts, each
	/// starting where the last one ended. For example, with 7 rows, 2 features, 1 research and 3
	/// contracts, rows 0–1 are features, row 2 is research, rows 3–5 are contracts and row 6 is
	/// hidden. Rows beyond the combined count get hidden and the fixed placeholder date. Afterwards
	/// the rows are sorted and the employee portrait strip is rebuilt.
	/// </summary>
	public void updateProggress()
	{
		int a = 0;
		for (;a < _parentList.childCount-1;a++)
		{
			_parentList.GetChild(a).gameObject.SetActive(false);
			proggress[a] = new DateTime(2000,12,28);
			if (a < GameManager.GameInstance.FeatureOnProgress.Count)
			{
				proggress[a] = GameManager.GameInstance.FeatureOnProgress[a].Activity.Begin;
				_parentList.GetChild(a).gameObject.SetActive(true);
				_parentList.GetChild(a).GetComponent<LampHUDScript>().setdetail(GameManager.GameInstance.FeatureOnProgress[a]);
			}
		}

		// Starts at the feature count, so research rows take over the rows the feature pass left
		// over. The index minus the feature count maps each row back into ResearchOnProgress.
		for(a = GameManager.GameInstance.FeatureOnProgress.Count; a < _parentList.childCount-1;a++)
		{
			_parentList.GetChild(a).gameObject.SetActive(false);
			proggress[a] = new DateTime(2000, 12, 28);
			if (a < GameManager.GameInstance.ResearchOnProgress.Count + GameManager.GameInstance.FeatureOnProgress.Count)
			{
				proggress[a] = GameManager.GameInstance.ResearchOnProgress[a- GameManager.GameInstance.FeatureOnProgress.Count].Activity.Begin;
				_parentList.GetChild(a).gameObject.SetActive(true);
				_parentList.GetChild(a).GetComponent<LampHUDScript>().setdetail(GameManager.GameInstance.ResearchOnProgress[a- GameManager.GameInstance.FeatureOnProgress.Count]);
			}
		}

		// Contract rows start after features and research combined. Subtracting both counts gives
		// the index into ContractOnProggress.
		for (a = GameManager.GameInstance.ResearchOnProgress.Count + GameManager.GameInstance.FeatureOnProgress.Count; a < _parentList.childCount - 1; a++)
		{
			_parentList.GetChild(a).gameObject.SetActive(false);
			proggress[a] = new DateTime(2000, 12, 28);
			if (a < GameManager.GameInstance.ResearchOnProgress.Count + GameManager.GameInstance.FeatureOnProgress.Count + GameManager.GameInstance.ContractOnProggress.Count)
			{
				proggress[a] = GameManager.GameInstance.ContractOnProggress[a- GameManager.GameInstance.FeatureOnProgress.Count - GameManager.GameInstance.ResearchOnProgress.Count].Activity.Begin;
				_parentList.GetChild(a).gameObject.SetActive(true);
				_parentList.GetChild(a).GetComponent<LampHUDScript>().setdetail(GameManager.GameInstance.ContractOnProggress[a - GameManager.GameInstance.FeatureOnProgress.Count - GameManager.GameInstance.ResearchOnProgress.Count]);
			}
		}

		sortproggress();

		// counter is the next free portrait slot. It is shared by all four loops below, so the
		// order of the loops sets the order of the portraits.
		int counter = 0;


		foreach (VacationProggress vp in GameManager.GameInstance.VacationOnProgress)
		{
			// Entries beyond the number of portrait slots are skipped rather than added.
			if (counter < _employeeparent.childCount)
			{
				_employeeparent.GetChild(counter).gameObject.SetActive(true);
				_employeeparent.GetChild(counter).FindChild("Employee").GetComponent<Image>().sprite = GameManager.Instance.getemployeebyname(vp.EmployeeID).Sprite;
				// The fill shows the work left. Progress is a percentage, so 25 gives a fill of 1
				// − 0.25 = 0.75.
				_employeeparent.GetChild(counter).FindChild("Proggress").GetComponent<Image>().fillAmount = 1f - vp.Activity.getProgress(GameManager.GameInstance.Date) / 100f;
				counter++;
			}
		}

		foreach (TrainingProggress tp in GameManager.GameInstance.TrainingOnProggress)
		{
			if (counter < _employeeparent.childCount)
			{
				_employeeparent.GetChild(counter).gameObject.SetActive(true);
				_employeeparent.GetChild(counter).FindChild("Employee").GetComponent<Image>().sprite = tp.EmployeeID.Sprite;
				_employeeparent.GetChild(counter).FindChild("Proggress").GetComponent<Image>().fillAmount = 1f - tp.Activity.getProgress(GameManager.GameInstance.Date) / 100f;
				counter++;
			}
		}

		// A feature shows one portrait per assigned employee. Its remaining work comes from
		// getProgress2, which also takes the Activityhelper value.
		foreach(FeatureProggress f in GameManager.GameInstance.FeatureOnProgress)
		{
			foreach(string employeename in f.EmployeeID)
			{
				if (counter < _employeeparent.childCount)
				{
					_employeeparent.GetChild(counter).gameObject.SetActive(true);
					_employeeparent.GetChild(counter).FindChild("Employee").GetComponent<Image>().sprite = GameManager.Instance.getemployeebyname(employeename).Sprite;
					_employeeparent.GetChild(counter).FindChild("Proggress").GetComponent<Image>().fillAmount = 1f - f.Activity.getProgress2(GameManager.GameInstance.Date, f.Activityhelper) / 100f;
					counter++;
				}
			}
		}

		foreach (ResearchProggress r in GameManager.GameInstance.ResearchOnProgress)
		{
			foreach (string employeename in r.EmployeeID)
			{
				if (counter < _employeeparent.childCount)
				{
					_employeeparent.GetChild(counter).gameObject.SetActive(true);
					_employeeparent.GetChild(counter).FindChild("Employee").GetComponent<Image>().sprite = GameManager.Instance.getemployeebyname(employeename).Sprite;
					// Research progress is used as a 0–1 fraction, without dividing by 100, which
					// matches setprop multiplying it by 100 for the percent text.
					_employeeparent.GetChild(counter).FindChild("Proggress").GetComponent<Image>().fillAmount = 1f - r.getResearchProggress();
					counter++;
				}
			}
		}
		// Hides the slots left over from an earlier call that had more people working.
		for(int res = counter; res <_employeeparent.childCount;res++)
		{
			_employeeparent.GetChild(res).gameObject.SetActive(false);
		}
		// The whole strip container, two levels up from the slot parent, is hidden when nobody is
		// busy.
		if (counter == 0)
		{
			_employeeparent.parent.parent.gameObject.SetActive(false);
		}
		else
		{
			_employeeparent.parent.parent.gameObject.SetActive(true);
		}

	}


	public void savegametest()
	{
		GameManager.Instance.savegame2(string.Empty);
	}

	/// <summary>
	/// Turns off the Project badge only when none of its three sub-buttons, Research, Feature and
	/// ContractWork, still shows a badge.
	/// </summary>
	public void checknotif()
	{
		if (!_buttonlayout.FindChild("Project").FindChild("Child").FindChild("Research").FindChild("Notif").gameObject.activeSelf
			&& !_buttonlayout.FindChild("Project").FindChild("Child").FindChild("Feature").FindChild("Notif").gameObject.activeSelf && !_buttonlayout.FindChild("Project").FindChild("Child").FindChild("ContractWork").FindChild("Notif").gameObject.activeSelf)
		{
			_buttonlayout.FindChild("Project").FindChild("Notif").gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Each activate method turns on both the sub-button badge and the parent Project badge, so the
	/// parent is lit whenever a child is.
	/// </summary>
	public void activateresearchnotif()
	{
		_buttonlayout.FindChild("Project").FindChild("Child").FindChild("Research").FindChild("Notif").gameObject.SetActive(true);
		_buttonlayout.FindChild("Project").FindChild("Notif").gameObject.SetActive(true);
	}

	public void activatefeaturenotif()
	{
		_buttonlayout.FindChild("Project").FindChild("Child").FindChild("Feature").FindChild("Notif").gameObject.SetActive(true);
		_buttonlayout.FindChild("Project").FindChild("Notif").gameObject.SetActive(true);
	}

	public void activatecontractnotif()
	{
		_buttonlayout.FindChild("Project").FindChild("Child").FindChild("ContractWork").FindChild("Notif").gameObject.SetActive(true);
		_buttonlayout.FindChild("Project").FindChild("Notif").gameObject.SetActive(true);
	}

	/// <summary>
	/// Each disable method clears its own badge and then lets checknotif decide whether the parent
	/// badge also goes off.
	/// </summary>
	public void disableresearchnotif()
	{
		_buttonlayout.FindChild("Project").FindChild("Child").FindChild("Research").FindChild("Notif").gameObject.SetActive(false);
		checknotif();
	}

	public void disablecontractnotif()
	{
		_buttonlayout.FindChild("Project").FindChild("Child").FindChild("ContractWork").FindChild("Notif").gameObject.SetActive(false);
		checknotif();
	}

	public void disablefeaturenotif()
	{
		_buttonlayout.FindChild("Project").FindChild("Child").FindChild("Feature").FindChild("Notif").gameObject.SetActive(false);
		checknotif();
	}

	/// <summary>
	/// Exchange sort that puts rows in ascending order of begin date, O(n²) over all rows, hidden
	/// ones included. When two rows swap, only their date, label text, bar fill and bar sprite move
	/// between them. Each row keeps its own active state and anything else set on it, such as by
	/// LampHUDScript.setdetail.
	/// </summary>
	public void sortproggress()
	{
		for (int i = 0; i < proggress.Length - 1; i++)
		{
			for (int j = (i + 1); j < proggress.Length; j++)
			{

				if (proggress[i] > proggress[j])
				{
					// Swapping variables  
					var temp = proggress[i];
					string stemp = _parentList.GetChild(i).FindChild("Text").GetComponent<Text>().text;
					float ftemp = _parentList.GetChild(i).FindChild("Bar").FindChild("BG").FindChild("Value").GetComponent<Image>().fillAmount;
					Sprite spTemp = _parentList.GetChild(i).FindChild("Bar").FindChild("BG").FindChild("Value").GetComponent<Image>().sprite;
					proggress[i] = proggress[j];
					_parentList.GetChild(i).FindChild("Text").GetComponent<Text>().text = _parentList.GetChild(j).FindChild("Text").GetComponent<Text>().text;
					_parentList.GetChild(i).FindChild("Bar").FindChild("BG").FindChild("Value").GetComponent<Image>().fillAmount = _parentList.GetChild(j).FindChild("Bar").FindChild("BG").FindChild("Value").GetComponent<Image>().fillAmount;
					_parentList.GetChild(i).FindChild("Bar").FindChild("BG").FindChild("Value").GetComponent<Image>().sprite = _parentList.GetChild(j).FindChild("Bar").FindChild("BG").FindChild("Value").GetComponent<Image>().sprite;
					proggress[j] = temp;
					_parentList.GetChild(j).FindChild("Text").GetComponent<Text>().text = stemp;
					_parentList.GetChild(j).FindChild("Bar").FindChild("BG").FindChild("Value").GetComponent<Image>().fillAmount = ftemp;
					_parentList.GetChild(j).FindChild("Bar").FindChild("BG").FindChild("Value").GetComponent<Image>().sprite = spTemp;
				}
			}
		}
	}

	/// <summary>
	/// Ignored while the button's "Disabled" overlay is active. Otherwise the button works as a
	/// toggle: a pressed button closes its submenu, and an unpressed one first closes all other
	/// dropdowns and then opens its own, so at most one submenu is open.
	/// </summary>
	public void clickchildevent(string bt)
	{
		if (!_buttonlayout.FindChild(bt).FindChild("Disabled").gameObject.activeSelf)
		{
			GameManager.Instance.playsongs(soundtype.click);
			if (_buttonlayout.FindChild(bt).FindChild("Pressed").gameObject.activeSelf)
			{
				_buttonlayout.FindChild(bt).FindChild("Pressed").gameObject.SetActive(false);
				_buttonlayout.FindChild(bt).FindChild("Child").gameObject.SetActive(false);
			}
			else
			{
				deactiveallselectedbutton();
				_buttonlayout.FindChild(bt).FindChild("Pressed").gameObject.SetActive(true);
				_buttonlayout.FindChild(bt).FindChild("Child").gameObject.SetActive(true);
			}
		}
		
	}

	public void playclosesongs()
	{
		GameManager.Instance.playsongs(soundtype.close);
	}

	/// <summary>
	/// Every case opens its window only if the matching button's "Disabled" overlay is off. Names
	/// not listed here do nothing.
	/// </summary>
	public void openUI(string bt)
	{
		
		switch (bt)
		{
			case "Feature":
				if (!_buttonlayout.FindChild("Project").FindChild("Child").FindChild("Feature").FindChild("Disabled").gameObject.activeSelf)
				{
					_featureTransform.gameObject.SetActive(true);
					GameManager.Instance.playsongs(soundtype.open);
				}
				break;
			case "Research":
				if (!_buttonlayout.FindChild("Project").FindChild("Child").FindChild("Research").FindChild("Disabled").gameObject.activeSelf)
				{
					_researchTransform.gameObject.SetActive(true);
					GameManager.Instance.playsongs(soundtype.open);
				}
				break;
			case "ContractWork":
				if (!_buttonlayout.FindChild("Project").FindChild("Child").FindChild("ContractWork").FindChild("Disabled").gameObject.activeSelf)
				{
					_contractwork.gameObject.SetActive(true);
					GameManager.Instance.playsongs(soundtype.open);
				}
				break;
			// The employee list opens without the open sound that the other windows play.
			case "EmployeeList":
				if (!_buttonlayout.FindChild("Employee").FindChild("Child").FindChild("EmployeeList").FindChild("Disabled").gameObject.activeSelf)
				{
					_employeeListTransform.gameObject.SetActive(true);
				}
				break;
			case "HireEmployee":
				if (!_buttonlayout.FindChild("Employee").FindChild("Child").FindChild("HireEmployee").FindChild("Disabled").gameObject.activeSelf)
				{
					_hireTransform.gameObject.SetActive(true);
					GameManager.Instance.playsongs(soundtype.open);
				}
				break;
			case "Marketing":
				if (!_buttonlayout.FindChild("Market").FindChild("Child").FindChild("Marketing").FindChild("Disabled").gameObject.activeSelf)
				{
					_marketingTransform.gameObject.SetActive(true);
					GameManager.Instance.playsongs(soundtype.open);
				}
				break;
			// Exhibition plays the open sound but activates no window here.
			case "Exhibition":
				if (!_buttonlayout.FindChild("Market").FindChild("Child").FindChild("Exhibition").FindChild("Disabled").gameObject.activeSelf)
				{
					GameManager.Instance.playsongs(soundtype.open);
				}
				break;
			case "Shop":
				if (!_buttonlayout.FindChild("Shop").FindChild("Disabled").gameObject.activeSelf)
				{
					deactiveallselectedbutton();
					_furnitureShopTransform.gameObject.SetActive(true);
					GameManager.Instance.playsongs(soundtype.open);
				}
				break;
			case "Menu":
				if (!_buttonlayout.FindChild("Setting").FindChild("Disabled").gameObject.activeSelf)
				{
					deactiveallselectedbutton();
					openmenu();
					GameManager.Instance.playsongs(soundtype.open);
				}
				break;
			case "Profile":
				if (!_buttonlayout.FindChild("Company").FindChild("Child").FindChild("Profile").FindChild("Disabled").gameObject.activeSelf)
				{
					_companyProfileTransform.gameObject.SetActive(true);
					GameManager.Instance.playsongs(soundtype.open);
				}
				break;
			case "MarketShare":
				if (!_buttonlayout.FindChild("Company").FindChild("Child").FindChild("MarketShare").FindChild("Disabled").gameObject.activeSelf)
				{
					_marketShareTransform.gameObject.SetActive(true);
					GameManager.Instance.playsongs(soundtype.open);
				}
				break;
			case "UpgradeOffice":
				if (!_buttonlayout.FindChild("Company").FindChild("Child").FindChild("UpgradeOffice").FindChild("Disabled").gameObject.activeSelf)
				{
					_upgradeoffice.gameObject.SetActive(true);
					GameManager.Instance.playsongs(soundtype.open);
				}
				break;
			case "Option":
				if (!_buttonlayout.FindChild("Setting").FindChild("Child").FindChild("Option").FindChild("Disabled").gameObject.activeSelf)
				{
					_setting.gameObject.SetActive(true);
					GameManager.Instance.playsongs(soundtype.open);
				}
				break;
			case "QuitGame":
				if (!_buttonlayout.FindChild("Setting").FindChild("Child").FindChild("QuitGame").FindChild("Disabled").gameObject.activeSelf)
				{
				}
				break;
			case "Title":
				if (!_buttonlayout.FindChild("Setting").FindChild("Child").FindChild("Title").FindChild("Disabled").gameObject.activeSelf)
				{
				}
				break;
		}
	}

	public void playsound(soundtype sound)
	{
		GameManager.Instance.playsongs(sound);
	}

	public void settutorial(bool flag)
	{
		GameManager.Instance.settutorial(flag);
	}

	/// <summary>
	/// act = true unlocks a button by hiding its "Disabled" overlay, and false locks it. Enum
	/// values without a case here are ignored.
	/// </summary>
	public void activedisablebutton(UIName bt, bool act)
	{

		switch (bt)
		{
			case UIName.Feature:
				_buttonlayout.FindChild("Project").FindChild("Child").FindChild("Feature").FindChild("Disabled").gameObject.SetActive(!act);
				break;
			case UIName.Research:
				_buttonlayout.FindChild("Project").FindChild("Child").FindChild("Research").FindChild("Disabled").gameObject.SetActive(!act);
				break;
			case UIName.contractwork:
				_buttonlayout.FindChild("Project").FindChild("Child").FindChild("ContractWork").FindChild("Disabled").gameObject.SetActive(!act);
				break;
			case UIName.EmployeeList:
				_buttonlayout.FindChild("Employee").FindChild("Child").FindChild("EmployeeList").FindChild("Disabled").gameObject.SetActive(!act);
				break;
			case UIName.Vacation:
				Debug.Log("not Implemented");
				break;
			case UIName.Training:
				Debug.Log("not Implemented");
				break;
			case UIName.Hire:
				_buttonlayout.FindChild("Employee").FindChild("Child").FindChild("HireEmployee").FindChild("Disabled").gameObject.SetActive(!act);
				break;
			case UIName.Marketing:
				_buttonlayout.FindChild("Market").FindChild("Child").FindChild("Marketing").FindChild("Disabled").gameObject.SetActive(!act);
				// The Market parent button is greyed out only when both Marketing and Exhibition
				// are locked. If either is unlocked, the parent stays usable.
				if (_buttonlayout.FindChild("Market").FindChild("Child").FindChild("Marketing").FindChild("Disabled").gameObject.activeSelf && _buttonlayout.FindChild("Market").FindChild("Child").FindChild("Exhibition").FindChild("Disabled").gameObject.activeSelf)
				{
					_buttonlayout.FindChild("Market").FindChild("Disabled").gameObject.SetActive(true);
				}
				else
				{
					_buttonlayout.FindChild("Market").FindChild("Disabled").gameObject.SetActive(false);
				}
				break;
			case UIName.exhibition:
				_buttonlayout.FindChild("Market").FindChild("Child").FindChild("Exhibition").FindChild("Disabled").gameObject.SetActive(!act);
				if (_buttonlayout.FindChild("Market").FindChild("Child").FindChild("Marketing").FindChild("Disabled").gameObject.activeSelf && _buttonlayout.FindChild("Market").FindChild("Child").FindChild("Exhibition").FindChild("Disabled").gameObject.activeSelf)
				{
					_buttonlayout.FindChild("Market").FindChild("Disabled").gameObject.SetActive(true);
				}
				else
				{
					_buttonlayout.FindChild("Market").FindChild("Disabled").gameObject.SetActive(false);
				}
				break;
			case UIName.Shop:
				_buttonlayout.FindChild("Shop").FindChild("Disabled").gameObject.SetActive(!act);
				break;
			case UIName.CompanyProfile:
				_buttonlayout.FindChild("Company").FindChild("Child").FindChild("Profile").FindChild("Disabled").gameObject.SetActive(!act);
				break;
			case UIName.patent:
				Debug.Log("not Implemented");
				break;
			case UIName.upgradeoffice:
				_buttonlayout.FindChild("Company").FindChild("Child").FindChild("UpgradeOffice").FindChild("Disabled").gameObject.SetActive(!act);
				break;
			case UIName.MarketShare:
				_buttonlayout.FindChild("Company").FindChild("Child").FindChild("MarketShare").FindChild("Disabled").gameObject.SetActive(!act);
				// Besides the menu entry, market share also controls the HUD market share button,
				// and unlocking it refreshes the share data at once.
				_marketShareButton.gameObject.SetActive(act);
				if (act)
				{
					GameManager.Instance.updateMarketShare();
				}
				break;

		}
	}

	public void resetobjective()
	{
		objective.GetComponent<UIObjective>().resetobjective();
	}

	public void addobjective(string a)
	{
		objective.GetComponent<UIObjective>().addobjective(a);
	}

	public void removeobjective(string a)
	{
		objective.GetComponent<UIObjective>().removeobjective(a);
	}

	internal void addlog(string log)
	{
		_log.GetComponent<UILog>().Addlog(log);
	}

	public void showmessagewarning(string me)
	{
		_cashwarning.gameObject.SetActive(true);
		// The warning text sits four levels deep under the Notif panel: Panel, Text, BG and then
		// Text.
		_cashwarning.FindChild("Panel").FindChild("Text").FindChild("BG").FindChild("Text").GetComponent<Text>().text=me;
	}

	public void backtotitle()
	{
		GameManager.Instance.LoadScene("Title");
	}

	/// <summary>
	/// The three Animate methods pass the change to a NumberAnimation next to the matching info
	/// value, such as User, Cash or CompanyValue.
	/// </summary>
	public void AdduserAnimate(float c)
	{
		info.FindChild("User").FindChild("Animate").GetComponent<NumberAnimation>().addanimation(c);
	}

	public void AddcashAnimate(double c)
	{
		info.FindChild("Cash").FindChild("Animate").GetComponent<NumberAnimation>().addanimation(c);
	}

	/// <summary>
	/// Marks the game as over, pauses it and sets Time.timeScale to 0. A zero timescale also makes
	/// Time.deltaTime zero, which stops the zoom, pan and reveal fade in Update.
	/// </summary>
	public void showgameover(int a)
	{
		Debug.Log(a);
		GameManager.GameInstance.Gameover = true;
		GameManager.Instance.PauseGame();
		Time.timeScale = 0;
		_gameOver.gameObject.SetActive(true);
		_gameOver.GetComponent<UiGameOver>().setgameover(a);
	}

	public void AddvalueAnimate(double c)
	{
		info.FindChild("CompanyValue").FindChild("Animate").GetComponent<NumberAnimation>().addanimation(c);
	}

	/// <summary>
	/// Older-style refresh. It walks every child of _parentList, including the last one that
	/// updateProggress leaves out, and shows features only, through "Bar", "Content" and "Lamp"
	/// children. The portrait strip below is built as in updateProggress, except that feature
	/// portraits use getProgress instead of getProgress2.
	/// </summary>
	public void updateProggressContenta()
	{
		int i = 0;
		for (; i < _parentList.childCount; i++)
		{
			_parentList.GetChild(i).gameObject.SetActive(false);
			if (i < GameManager.GameInstance.FeatureOnProgress.Count)
			{
				_parentList.GetChild(i).gameObject.SetActive(true);
				_parentList.GetChild(i).FindChild("Bar").GetComponent<Image>().fillAmount = GameManager.GameInstance.FeatureOnProgress[i].Activity.getProgress(GameManager.GameInstance.Date) / 100f;
				_parentList.GetChild(i).FindChild("Bar").FindChild("Content").GetComponent<Text>().text = DataStore.Instance.getFeaturebyID(GameManager.GameInstance.FeatureOnProgress[i].FeatureID).Name;
				_parentList.GetChild(i).FindChild("Lamp").FindChild("Precentage").GetComponent<Text>().text = GameManager.GameInstance.FeatureOnProgress[i].Activity.getProgress(GameManager.GameInstance.Date) + "%";
			}
		}
		int j = 0;
		foreach (VacationProggress vp in GameManager.GameInstance.VacationOnProgress)
		{
			if (j < _employeeparent.childCount)
			{
				_employeeparent.GetChild(j).gameObject.SetActive(true);
				_employeeparent.GetChild(j).FindChild("Employee").GetComponent<Image>().sprite = GameManager.Instance.getemployeebyname(vp.EmployeeID).Sprite;
				_employeeparent.GetChild(j).FindChild("Proggress").GetComponent<Image>().fillAmount = 1f - vp.Activity.getProgress(GameManager.GameInstance.Date) / 100f;
				j++;
			}
		}

		foreach (TrainingProggress tp in GameManager.GameInstance.TrainingOnProggress)
		{
			if (j < _employeeparent.childCount)
			{
				_employeeparent.GetChild(j).gameObject.SetActive(true);
				_employeeparent.GetChild(j).FindChild("Employee").GetComponent<Image>().sprite = tp.EmployeeID.Sprite;
				_employeeparent.GetChild(j).FindChild("Proggress").GetComponent<Image>().fillAmount = 1f - tp.Activity.getProgress(GameManager.GameInstance.Date) / 100f;
				j++;
			}
		}

		foreach (FeatureProggress f in GameManager.GameInstance.FeatureOnProgress)
		{
			foreach (string employeename in f.EmployeeID)
			{
				if (j < _employeeparent.childCount)
				{
					_employeeparent.GetChild(j).gameObject.SetActive(true);
					_employeeparent.GetChild(j).FindChild("Employee").GetComponent<Image>().sprite = GameManager.Instance.getemployeebyname(employeename).Sprite;
					_employeeparent.GetChild(j).FindChild("Proggress").GetComponent<Image>().fillAmount = 1f - f.Activity.getProgress(GameManager.GameInstance.Date) / 100f;
					j++;
				}
			}
		}

		foreach (ResearchProggress r in GameManager.GameInstance.ResearchOnProgress)
		{
			foreach (string employeename in r.EmployeeID)
			{
				if (j < _employeeparent.childCount)
				{
					_employeeparent.GetChild(j).gameObject.SetActive(true);
					_employeeparent.GetChild(j).FindChild("Employee").GetComponent<Image>().sprite = GameManager.Instance.getemployeebyname(employeename).Sprite;
					_employeeparent.GetChild(j).FindChild("Proggress").GetComponent<Image>().fillAmount = 1f - r.getResearchProggress();
					j++;
				}
			}
		}
		for (int res = j; res < _employeeparent.childCount; res++)
		{
			_employeeparent.GetChild(res).gameObject.SetActive(false);
		}
		if (j == 0)
		{
			_employeeparent.parent.parent.gameObject.SetActive(false);
		}
		else
		{
			_employeeparent.parent.parent.gameObject.SetActive(true);
		}
	}

	public void UpdateMarketShare()
	{
		// Refreshes both the market share window and its HUD button, but only while the HUD button
		// is shown.
		if (_marketShareButton.gameObject.activeSelf)
		{
			_marketShareTransform.GetComponent<UIMarketShare>().updatemarketshare();
			_marketShareButton.GetComponent<UIMarketShareHUD>().updatemarketshare();
		}
	}

	public void addinvestor()
	{
		// This value is a random index into investordata, and that index is what
		// gets passed on.
		int investorindex = UnityEngine.Random.Range(0, DataStore.Instance.investordata.Count);
		// The share is drawn between min and what is left after the current investors and a
		// reserve of min for each investor still to come, plus one. For example, with 30% already
		// taken, 5 investor entries and 2 current investors, the upper bound is 100 − 30 − 10·(5 −
		// 2 + 1) = 30, so the share falls between 10 and 30.
		float min = 10f;
		float share = UnityEngine.Random.Range(min, 100f - GameManager.GameInstance.CompanyProperties.Companyinvestor.Sum(x => x.share) - min * (DataStore.Instance.investordata.Count - GameManager.GameInstance.CompanyProperties.Companyinvestor.Count + 1));
		GameManager.Instance.addinvestor(investorindex,share);
	}

	/// <summary>
	/// Each setprop overload fills a row's name, bar and percent text. For example, a progress of
	/// 42.6 gives a bar fill of 0.426 and the text "43%".
	/// </summary>
	private void setprop(Transform button, VacationProggress vacation)
	{
		button.FindChild("Name").GetComponent<Text>().text = vacation.VacationID.name;
		button.FindChild("Bar").GetComponent<Image>().fillAmount = vacation.Activity.getProgress(GameManager.GameInstance.Date) / 100f;
		button.FindChild("Proggress").GetComponent<Text>().text = Mathf.RoundToInt(vacation.Activity.getProgress(GameManager.GameInstance.Date)) + "%";

	}

	private void setprop(Transform button, TrainingProggress training)
	{
		button.FindChild("Name").GetComponent<Text>().text = training.TrainingID.name;
		button.FindChild("Bar").GetComponent<Image>().fillAmount = training.Activity.getProgress(GameManager.GameInstance.Date) / 100f;
		button.FindChild("Proggress").GetComponent<Text>().text = Mathf.RoundToInt(training.Activity.getProgress(GameManager.GameInstance.Date)) + "%";
	}

	private void setprop(Transform button, ResearchProggress research)
	{
		button.FindChild("Name").GetComponent<Text>().text = research.ResearchID.name;
		button.FindChild("Bar").GetComponent<Image>().fillAmount = research.getResearchProggress();
		button.FindChild("Proggress").GetComponent<Text>().text = Mathf.RoundToInt(research.getResearchProggress()*100f) + "%";
	}

	private void setprop(Transform button, FeatureProggress feature)
	{
		button.FindChild("Name").GetComponent<Text>().text = DataStore.Instance.getFeaturebyID(feature.FeatureID).Name;
		button.FindChild("Bar").GetComponent<Image>().fillAmount = feature.Activity.getProgress(GameManager.GameInstance.Date) / 100f;
		button.FindChild("Proggress").GetComponent<Text>().text = Mathf.RoundToInt(feature.Activity.getProgress(GameManager.GameInstance.Date)) + "%";
	}


	/// <summary>
	/// Removes child 0 again and again. DestroyImmediate detaches it at once, so the next child
	/// moves to index 0. The count is read before the loop starts, so the loop runs once per
	/// original child.
	/// </summary>
	private void removeAllProggress()
	{
		int childcount = _parentList.childCount;
		for (int i = 0; i < childcount; i++)
		{
			DestroyImmediate(_parentList.GetChild(0).gameObject);
		}
	}

	void Update()
	{
		// The info values are redrawn every frame, whether or not the game is paused.
		updateInfo();
        if (Input.GetMouseButtonUp(1))
        {
            rightMouseEvent();
        }
		// Escape only opens the menu. Closing it goes through closemenu or right-click.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (!_menu.gameObject.activeSelf)
			{
				GameManager.Instance.playsongs(soundtype.open);
				openmenu();
			}
		}
		// Scroll zoom is skipped while paused. Scrolling down (a negative axis) makes
		// orthographicSize larger, which zooms out. The result is then clamped between zoommin and
		// zoommax.
		if (!GameManager.Instance.IsPaused)
		{
			float axis = Input.GetAxis("Mouse ScrollWheel");
			if (axis < 0)
			{
				Camera.main.orthographicSize += Time.deltaTime * GameProperties.Instance.zoomspeed;
			}
			else if (axis > 0)
			{
				Camera.main.orthographicSize -= Time.deltaTime * GameProperties.Instance.zoomspeed;
			}
			Camera.main.orthographicSize = Mathf.Clamp(Camera.main.orthographicSize, GameProperties.Instance.zoommin, GameProperties.Instance.zoommax);
		}

		// Panning runs even while paused, at the speed stored by addspeedx and addspeedy and
		// scaled by deltaTime.
		Camera.main.transform.Translate(GameManager.Instance.Camspeedvec.x*Time.deltaTime, GameManager.Instance.Camspeedvec.y * Time.deltaTime, 0);

		if (appear)
		{
			Image i = transform.FindChild("UnHide").FindChild("Image").GetComponent<Image>();
			// The alpha rises by 2 per second, so the image fades in from 0 to full in about half
			// a second.
			i.color = new Color(i.color.r, i.color.g, i.color.b, i.color.a+Time.deltaTime*2);
		}
	}

	/// <summary>
	/// Replaces only the x speed and keeps y. For example, a = 1 with camspeed 5 pans 5 units per
	/// second to the right until another call changes it.
	/// </summary>
	public void addspeedx(float a)
	{
		GameManager.Instance.Camspeedvec = new Vector2(a*GameProperties.Instance.camspeed, GameManager.Instance.Camspeedvec.y);
	}

	public void addspeedy(float a)
	{
		GameManager.Instance.Camspeedvec = new Vector2(GameManager.Instance.Camspeedvec.x, a * GameProperties.Instance.camspeed);
	}

	/// <summary>
	/// Calls activedisablebutton with true for every UIName value. Values it has no case for have
	/// no effect.
	/// </summary>
	public void unlockallbutton()
	{
		foreach (UIName value in Enum.GetValues(typeof(UIName)))
		{
			activedisablebutton(value, true);
		}
	}

	public void nextsongs(int a)
	{
		GameManager.Instance.playnextsongs(a);
		updatesongs();
	}

	public void pausemusic()
	{
		GameManager.Instance.pausemusic();
		// updatesongs wraps the status text in parentheses, so the label reads like "SongName
		// (Paused)".
		updatesongs("Paused");
	}

	public void updatevol(float a)
	{
		GameManager.Instance.updatevol(a);
		updatevol();
	}

	public void resumemusic()
	{
		stopped = false;
		GameManager.Instance.resumemusic(stopped);
		updatesongs();
	}

	public void stopmusic()
	{
		stopped = true;
		GameManager.Instance.stopmusic();
		updatesongs("Stopped");
	}

	/// <summary>
	/// Hides sub-panels before their parent windows so that no sub-panel is still open when a
	/// window is reopened. It leaves game over, result, message box, email, tutorial, feedback and
	/// settings as they are. It always resumes the game and resets the dropdowns and the cursor.
	/// </summary>
	public void DeactiveAllWindow()
	{
		_hireTransform.FindChild("EmployeeList").gameObject.SetActive(false);
		_hireTransform.gameObject.SetActive(false);
		_furnitureShopTransform.gameObject.SetActive(false);
		_researchTransform.FindChild("SelectEmployee").gameObject.SetActive(false);
		_researchTransform.gameObject.SetActive(false);
		_featureTransform.FindChild("AnswerPanel").gameObject.SetActive(false);
		_featureTransform.FindChild("SelectEmployee").gameObject.SetActive(false);
		_featureTransform.gameObject.SetActive(false);
		_marketingTransform.FindChild("EmployeeList").gameObject.SetActive(false);
		_marketingTransform.gameObject.SetActive(false);
		_companyProfileTransform.gameObject.SetActive(false);
		_employeeListTransform.gameObject.SetActive(false);
		_vacationTranform.gameObject.SetActive(false);
		_trainingTransform.gameObject.SetActive(false);
		_marketShareTransform.gameObject.SetActive(false);
		_upgradeoffice.gameObject.SetActive(false);
		_contractwork.gameObject.SetActive(false);
		_menu.gameObject.SetActive(false);
		GameManager.Instance.ResumeGame();
		deactiveallselectedbutton();
		setcursor(0);
	}

	public void PauseResumeGame()
	{
		// Flips the pause flag directly, without calling PauseGame or ResumeGame.
		GameManager.Instance.IsPaused = !GameManager.Instance.IsPaused;
	}

	public void pauseGame()
	{
		GameManager.Instance.PauseGame();
	}

	public void resumeGame()
	{
		GameManager.Instance.ResumeGame();
	}


	public void addTweet(string name = "", string twit = "",int priority = 0)
	{
			_chirup.GetComponent<UITickerScript>().addTweet(name, twit, priority);
	}

	public void addTweet(twitkategoty tweetype, int count = 1, int priority = 0, string name = "Anon")
	{
		_chirup.GetComponent<UITickerScript>().addTweet( tweetype,  count,  priority, name);
	}

	/// <summary>
	/// DeactiveAllWindow runs first, so the game resumes and other windows close before the
	/// employee list opens with the chosen selection.
	/// </summary>
	public void showemployee(int a)
	{
		DeactiveAllWindow();
		_employeeListTransform.GetComponent<UIEmployeeSelect>().Selected = a;
		_employeeListTransform.gameObject.SetActive(true);
	}

	/// <summary>
	/// Reports whether the window or sub-panel for PageName is active. UIName values without a case
	/// here always return false.
	/// </summary>
	public bool isPageOpen(UIName PageName)
	{
		switch (PageName)
		{
			case UIName.EmployeeList:
				if (_employeeListTransform.gameObject.activeSelf)
				{
					return true;
				}
				break;
			case UIName.Hire:
				if (_hireTransform.gameObject.activeSelf)
				{
					return true;
				}
				break;
			case UIName.HireSelect:
				if (_hireTransform.FindChild("EmployeeList").gameObject.activeSelf)
				{
					return true;
				}
				break;
			case UIName.Shop:
				if (_furnitureShopTransform.gameObject.activeSelf)
				{
					return true;
				}
				break;
			case UIName.Research:
				if (_researchTransform.gameObject.activeSelf)
				{
					return true;
				}
				break;
			case UIName.ResearchEmployeeSelect:
				if (_researchTransform.FindChild("SelectEmployee").gameObject.activeSelf)
				{
					return true;
				}
				break;
			case UIName.Feature:
				if (_featureTransform.gameObject.activeSelf)
				{
					return true;
				}
				break;
			case UIName.FeatureEmployeeSelect:
				if (_featureTransform.FindChild("SelectEmployee").gameObject.activeSelf)
				{
					return true;
				}
				break;
			case UIName.FeatureBarSelect:
				if (_featureTransform.FindChild("AnswerPanel").gameObject.activeSelf)
				{
					return true;
				}
				break;
			case UIName.Marketing:
				if (_marketingTransform.gameObject.activeSelf)
				{
					return true;
				}
				break;
			case UIName.MarketingSelect:
				if (_marketingTransform.FindChild("EmployeeList").gameObject.activeSelf)
				{
					return true;
				}
				break;
			case UIName.CompanyProfile:
				if (_companyProfileTransform.gameObject.activeSelf)
				{
					return true;
				}
				break;
			case UIName.MarketShare:
				if (_marketShareTransform.gameObject.activeSelf)
				{
					return true;
				}
				break;
			case UIName.Vacation:
				if (_vacationTranform.gameObject.activeSelf)
				{
					return true;
				}
				break;
			case UIName.Training:
				if (_trainingTransform.gameObject.activeSelf)
				{
					return true;
				}
				break;
			case UIName.GameOver:
				if (_gameOver.gameObject.activeSelf)
				{
					return true;
				}
				break;
			case UIName.Release:
				if (Result.gameObject.activeSelf)
				{
					return true;
				}
				break;
			case UIName.Email:
				if (_email.gameObject.activeSelf)
				{
					return true;
				}
				break;
			case UIName.MessageBox:
				if (Messagebox.gameObject.activeSelf)
				{
					return true;
				}
				break;
			case UIName.upgradeoffice:
				if (_upgradeoffice.gameObject.activeSelf)
				{
					return true;
				}
				break;
			case UIName.tutorial:
				if (_tutorial.gameObject.activeSelf)
				{
					return true;
				}
				break;
			case UIName.contractwork:
				if (_contractwork.gameObject.activeSelf)
				{
					return true;
				}
				break;
		}
		return false;
	}

	public void enabledisablemarketshare(bool act = true)
	{
		// activedisablebutton already sets the HUD button's active state for MarketShare, so the
		// next line sets the same value again.
		activedisablebutton(UIName.MarketShare, act);
		_marketShareButton.gameObject.SetActive(act);
	}

    /// <summary>
    /// Closes only the topmost layer per click and then returns. The order of the checks is the
    /// priority. Tutorial, settings, a result screen, the employee confirm dialog and the shop's
    /// buy animation all block the click without closing anything. Only when no sub-panel applies
    /// does it close every window.
    /// </summary>
    void rightMouseEvent()
    {
		if (_feedback.gameObject.activeSelf)
		{
			_feedback.gameObject.SetActive(false);
			playclosesongs();
			return;
		}
		if (_cashwarning.gameObject.activeSelf)
		{
			_cashwarning.gameObject.SetActive(false);
			GameManager.Instance.playsongs(soundtype.affirmative);
			return;
		}
		if (_tutorial.gameObject.activeSelf || _setting.gameObject.activeSelf)
		{
			return;
		}
		if (Messagebox.FindChild("HirePanel").gameObject.activeSelf)
		{
			Messagebox.FindChild("HirePanel").gameObject.SetActive(false);
			playclosesongs();
			return;
		}
		if (Messagebox.gameObject.activeSelf)
		{
			// Message boxes and emails close through their own "Close" receivers rather than by
			// being deactivated here, so their close logic still runs.
			Messagebox.BroadcastMessage("Close", SendMessageOptions.DontRequireReceiver);
			return;
		}
		if (_email.gameObject.activeSelf)
		{
			_email.BroadcastMessage("Close", SendMessageOptions.DontRequireReceiver);
			return;
		}
		if (_employeeListTransform.FindChild("Panel").FindChild("Notif").gameObject.activeSelf)
		{
			_employeeListTransform.FindChild("Panel").FindChild("Notif").gameObject.SetActive(false);
			playclosesongs();
			return;
		}

		if (Result.gameObject.activeSelf || _employeeListTransform.FindChild("Panel").FindChild("Confirm").gameObject.activeSelf || _furnitureShopTransform.FindChild("BuyAnimation").gameObject.activeSelf)
		{
			return;
		}

		if (_featureTransform.FindChild("Featuretool").gameObject.activeSelf)
		{
			_featureTransform.FindChild("Featuretool").gameObject.SetActive(false);
			return;
		}

		if (_featureTransform.FindChild("Notif").gameObject.activeSelf)
		{
			_featureTransform.FindChild("Notif").gameObject.SetActive(false);
			GameManager.Instance.playsongs(soundtype.affirmative);
			return;
		}
		if (_featureTransform.FindChild("Confirm2").gameObject.activeSelf)
		{
			_featureTransform.FindChild("Confirm2").gameObject.SetActive(false);
			GameManager.Instance.playsongs(soundtype.affirmative);
			return;
		}
		if (_featureTransform.FindChild("Confirm").gameObject.activeSelf)
		{
			_featureTransform.FindChild("Confirm").gameObject.SetActive(false);
			GameManager.Instance.playsongs(soundtype.affirmative);
			return;
		}
		if (_featureTransform.FindChild("NoFeature").gameObject.activeSelf)
		{
			_featureTransform.FindChild("NoFeature").gameObject.SetActive(false);
			GameManager.Instance.playsongs(soundtype.affirmative);
			return;
		}

		if (_contractwork.FindChild("Confirm2").gameObject.activeSelf)
		{
			_contractwork.FindChild("Confirm2").gameObject.SetActive(false);
			GameManager.Instance.playsongs(soundtype.affirmative);
			return;
		}

		if (_featureTransform.FindChild("AnswerPanel").gameObject.activeSelf || _contractwork.FindChild("AnswerPanel").gameObject.activeSelf)
		{
			_featureTransform.FindChild("AnswerPanel").gameObject.SetActive(false);
			_contractwork.FindChild("AnswerPanel").gameObject.SetActive(false);
			playclosesongs();
			return;
		}

		if (_marketingTransform.FindChild("MarketingPanel").FindChild("SelectMarketing").gameObject.activeSelf)
		{
			playclosesongs();
			_marketingTransform.FindChild("MarketingPanel").FindChild("SelectMarketing").gameObject.SetActive(false);
			return;
		}

		// All employee selection panels close together, even if only one of them was open.
		if (_hireTransform.FindChild("EmployeeList").gameObject.activeSelf || _researchTransform.FindChild("SelectEmployee").gameObject.activeSelf || _featureTransform.FindChild("SelectEmployee").gameObject.activeSelf || _marketingTransform.FindChild("MarketingPanel").FindChild("SelectEmployee").gameObject.activeSelf || _vacationTranform.gameObject.activeSelf || _trainingTransform.gameObject.activeSelf || _featuretooltraining.gameObject.activeSelf || _contractwork.FindChild("SelectEmployee").gameObject.activeSelf)
		{
			playclosesongs();
			_hireTransform.FindChild("EmployeeList").gameObject.SetActive(false);
			_researchTransform.FindChild("SelectEmployee").gameObject.SetActive(false);
			_featureTransform.FindChild("SelectEmployee").gameObject.SetActive(false);
			_contractwork.FindChild("SelectEmployee").gameObject.SetActive(false);
			_marketingTransform.FindChild("MarketingPanel").FindChild("SelectEmployee").gameObject.SetActive(false);
			_vacationTranform.gameObject.SetActive(false);
			_trainingTransform.gameObject.SetActive(false);
            _featuretooltraining.gameObject.SetActive(false);
            
			return;
		}
		if(!noActiveWindow())
		{
			DeactiveAllWindow();
			// The game resumes only when it was paused and no dialogue holds the pause.
			// DeactiveAllWindow has already called ResumeGame before this check.
			if (GameManager.Instance.IsPaused && !GameManager.Instance.dialog)
			{
				Debug.Log("resume " + GameManager.Instance.dialog);
				resumeGame();
			}
		}
	}

	public void closemenu()
	{

		_menu.gameObject.SetActive(false);
		// Uses the same rule as the right-click path, so closing the menu during a dialogue keeps
		// the game paused.
		if (GameManager.Instance.IsPaused && !GameManager.Instance.dialog)
		{
			resumeGame();
		}
	}

	public void openmenu()
	{
		_menu.gameObject.SetActive(true);
		pauseGame();
	}

	public void sendfeedback()
	{
		Debug.Log("Placebo feedback");
	}

	public void quitgame()
	{
		GameManager.Instance.quitgame();
	}

	public bool noActiveWindow()
	{
		// Returns true when init has not set _hireTransform, so callers made before Awake see no
		// open windows.
		if (_hireTransform == null)
		{
			return true;
		}
		return !_hireTransform.gameObject.activeSelf && !_furnitureShopTransform.gameObject.activeSelf && !_researchTransform.gameObject.activeSelf && !_featureTransform.gameObject.activeSelf && !_marketShareTransform.gameObject.activeSelf && !_marketingTransform.gameObject.activeSelf && !_companyProfileTransform.gameObject.activeSelf && !_employeeListTransform.gameObject.activeSelf && !_vacationTranform.gameObject.activeSelf && !_trainingTransform.gameObject.activeSelf && !_gameOver.gameObject.activeSelf && !Result.gameObject.activeSelf && !Messagebox.gameObject.activeSelf && !_email.gameObject.activeSelf && !_upgradeoffice.gameObject.activeSelf && !_contractwork.gameObject.activeSelf && !_tutorial.gameObject.activeSelf && !_menu.gameObject.activeSelf && !_feedback.gameObject.activeSelf && !_setting.gameObject.activeSelf;
	}

	public void increaseboundary(int a)
	{
		GameManager.Instance.playsongs(soundtype.click);
		GameManager.Instance.increaseboundary(a);
	}

	public void setlockobject()
	{
		// A raycast with a zero direction and zero distance tests only the point under the mouse,
		// against the clickable layers.
		RaycastHit2D rayHit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero, 0, clickable);
		if (rayHit.collider != null)
		{
			if (GameManager.Instance.noActiveWindow())
			{
				// The stats are opened for the parent of the hit collider, and only when
				// GameManager reports that no window is open.
				GameManager.Instance.showemployeestats(rayHit.collider.transform.parent);
			}
		}
	}

		internal void addfeatureunlock(List<Feature> featureunlock)
    {
		_featureTransform.GetComponent<UIFeature3>().unlockfeature(featureunlock);
    }

	public void updatesongs(string temp = "")
	{
		// A non-empty status is put in parentheses. With an empty status, the label is the song
		// name followed by a trailing space.
		if(temp != string.Empty)
		{
			temp = "(" + temp + ")";
		}
		prop3.FindChild("SongsName").GetComponent<Text>().text = GameManager.Instance.getsongsname() + " " + temp;
	}

	void updatevol(){
		prop3.FindChild("SFX").FindChild("Text").GetComponent<Text>().text = GameManager.Instance.getsfxvolume();
	}

	public void UpdateDebugger()
	{
		// The debug panels are optional, and each one is updated only when it is assigned.
		if (prop1 != null)
		{
			prop1.FindChild("Feature").FindChild("Text").GetComponent<Text>().text = GameManager.GameInstance.CompanyProperties.CompanyFeatures.Count+"";
			prop1.FindChild("Advancement").FindChild("Text").GetComponent<Text>().text = GameManager.GameInstance.CompanyProperties.CompanyFeatures.Sum(x => DataStore.Instance.getFeaturebyID(x.featureID).FeatureAdvancement) + "";
			// Shows the first entry of GenericEventdate in the same Y/M/W format as the HUD date.
			// When the list is empty, the previous text stays.
			if (GameManager.GameInstance.GenericEventdate.Count > 0)
			{
				prop1.FindChild("NextEvent").FindChild("Text").GetComponent<Text>().text = "Y" + GameManager.GameInstance.GenericEventdate[0].Year + " M" + GameManager.GameInstance.GenericEventdate[0].Month + " W" + Mathf.Clamp(Mathf.CeilToInt((float)GameManager.GameInstance.GenericEventdate[0].Day / 7f), 0, 4);
			}
			lasteventtext = string.Empty;
			foreach (eventname ev in GameManager.GameInstance.Lastgenericevent)
			{
				lasteventtext += ev+"\n";
			}
			prop1.FindChild("LastEventList").GetComponent<Text>().text = lasteventtext;
		}
		if (prop2 != null)
		{
			prop2.FindChild("EventList").GetComponent<Text>().text = GameManager.Instance.eventlisttemp;
		}
	}

    /// <summary>
    /// The tutorial type is set before the panel is activated.
    /// </summary>
    internal void startutorial(tutorialtype type)
    {
        _tutorial.GetComponent<UITutorial>().starttutorial(type);
		_tutorial.gameObject.SetActive(true);
    }
}
