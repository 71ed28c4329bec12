// Shared by the tests: the office HUD as an office scene holds it, with only the children the scripts find.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds, through Host.SceneBuilder, the objects that the office scripts look up by path. The
/// scripts' private fields are set by reflection.
/// </summary>
public static class Office
{
	/// <summary>
	/// The wrapping builder installed last. Comparing Host.SceneBuilder against it stops a second
	/// call from wrapping the builder again.
	/// </summary>
	static Action<string> builder;

	/// <summary>From now on every office scene holds the HUD (a canvas "Canvas" with "HUD" and its sibling windows)
	/// and a main camera; the current office is reloaded so the game meets its HUD as on entering a scene (the
	/// Game stays, scene objects are new). Returns the UIHUD, after one frame.</summary>
	public static UIHUD Hud()
	{
		if (Host.SceneBuilder != builder)
		{
			// Keeps the earlier builder, so the boot objects are still built before the HUD is
			// added.
			Action<string> boot = Host.SceneBuilder;
			builder = Host.SceneBuilder = s =>
			{
				boot(s);
				// Adds the HUD only in "1stOffice" and in any scene listed as an office scene in
				// DataStore.
				if (s == "1stOffice" || DataStore.Instance.office.Any(o => o.officeScene == s)) Build();
			};
		}
		// Reloading runs the new builder for the current office; the frame after it lets the HUD
		// scripts start.
		GameManager.Instance.reloadScene();
		Scene.Frames(1);
		return GameManager.Instance.UiHUD;
	}

	/// <summary>
	/// Creates the camera, then a Canvas that holds the HUD and every sibling window. The canvas
	/// stays inactive until the end, so no UI script on it wakes before all its children and fields
	/// are in place.
	/// </summary>
	static void Build()
	{
		GameObject cam = new GameObject("Main Camera") { tag = "MainCamera" };
		cam.AddComponent<Camera>();
		GameObject canvas = new GameObject("Canvas");
		canvas.SetActive(false);
		canvas.AddComponent<Canvas>();
		Transform c = canvas.transform;

		Transform hud = Child(c, "HUD");
		// Gives the HUD object the "HUD" tag.
		hud.gameObject.tag = "HUD";
		string[] stats = { "Tech", "Usability", "Aesthetic", "Marketing" };
		Scene.Add(hud, "Info/Date/Ammount:Text", "Info/Cash/Ammount:Text", "Info/CompanyValue/Ammount:Text", "Info/User/Ammount:Text",
			"Info/Cash/Animate:Text,NumberAnimation", "Info/CompanyValue/Animate:Text,NumberAnimation", "Info/User/Animate:Text,NumberAnimation",
			"Objective/Content1/Title:Text", "Objective/Content1/Content/Text:Text", "Objective/BG1", "Objective/BG2",
			"PauseButton", "ButtonUp", "ButtonDown", "UnHide/Image:Image", "Dialog",
			"Log/Panel/Text:Text", "Log2/Panel/Text:Text", "UserGraph/Max:Text", "UserGraph/Current:Text", "UserGraph/Income:Text",
			"Chirup/Start", "Debugger/Info/Feature/Text:Text", "Debugger/Info/Advancement/Text:Text", "Debugger/Info/NextEvent/Text:Text",
			"Debugger/Info/LastEventList:Text", "Debugger/Events/EventList:Text", "Music/SongsName:Text", "Music/SFX/Text:Text");
		// Marks the Cash counter as a money counter, unlike the Company value and User counters.
		hud.FindChild("Info/Cash/Animate").GetComponent<NumberAnimation>().iscash = true;
		hud.FindChild("Dialog").gameObject.SetActive(false);
		// waittime and permanent are set by reflection, because Set reaches public and non-public
		// fields alike.
		Set(hud.FindChild("Log").gameObject.AddComponent<UILog>(), "waittime", 2f);
		Set(hud.FindChild("Log2").gameObject.AddComponent<UILog>(), "permanent", true);
		// Twelve bars for the user graph, Bar0 to Bar11.
		for (int i = 0; i < 12; i++) Scene.Add(hud, "UserGraph/Graph/Bar" + i + ":Image");
		hud.FindChild("UserGraph").gameObject.AddComponent<UIUserGraph>();
		hud.FindChild("Objective").gameObject.AddComponent<UIObjective>();
		// Six progress rows, each with a LampHUDScript, a label and a bar; they start hidden.
		for (int i = 0; i < 6; i++)
			Scene.Add(hud, "Proggress/List/Row" + i + ":LampHUDScript", "Proggress/List/Row" + i + "/Text:Text",
				"Proggress/List/Row" + i + "/Bar/BG/Value:Image", "Proggress/List/Row" + i + "/Bar/Text:Text");
		for (int i = 0; i < 5; i++)
			Scene.Add(hud, "Busy/Layout/Employees/E" + i + "/Employee:Image", "Busy/Layout/Employees/E" + i + "/Proggress:Image");
		foreach (Transform row in hud.FindChild("Proggress/List")) row.gameObject.SetActive(false);
		string[] tweets = { "T0", "T1", "T2" };
		// Three tweet slots, each with an Edge child that holds a chirupcollider.
		foreach (string t in tweets) Scene.Add(hud, "Chirup/Tweets/" + t + ":Text", "Chirup/Tweets/" + t + "/Edge:chirupcollider");
		UITickerScript ticker = hud.FindChild("Chirup").gameObject.AddComponent<UITickerScript>();
		ticker.twittransform = tweets.Select(t => hud.FindChild("Chirup/Tweets/" + t)).ToArray();
		ticker.startingposition = hud.FindChild("Chirup/Start");
		ticker.speed = 100;
		// All tweet slots start hidden.
		foreach (Transform t in ticker.twittransform) t.gameObject.SetActive(false);
		// One row for the title, one for the header, one for the player and five for rivals.
		foreach (string row in new[] { "Title", "Header", "Player", "Rival0", "Rival1", "Rival2", "Rival3", "Rival4" })
			Scene.Add(hud, "MarketShare/Panel/" + row + "/BG/BarValue:Image", "MarketShare/Panel/" + row + "/Presentage:Text",
				"MarketShare/Panel/" + row + "/LayoutHelper/InfoLayout/CompanyName:Text");
		hud.FindChild("MarketShare").gameObject.AddComponent<UIMarketShareHUD>().parentpanel = hud.FindChild("MarketShare/Panel");
		hud.FindChild("MarketShare").gameObject.SetActive(false);	// shown when the market share unlocks

		// ButtonLayout: a group is Pressed/Child/Disabled/Notif; a Disabled overlay shows a locked button (the screens
		// a new Game lists in Eventsave, unlocked later by the story).
		string[][] groups = {
			new[] { "Project", "Feature", "Research", "ContractWork" }, new[] { "Employee", "EmployeeList", "HireEmployee" },
			new[] { "Market", "Marketing", "Exhibition" }, new[] { "Company", "Profile", "MarketShare", "UpgradeOffice" },
			new[] { "Setting", "Option", "QuitGame", "Title" }, new[] { "Shop" } };
		foreach (string[] g in groups)
		{
			// g[0] is the group's name; the names after it become its child buttons.
			Scene.Add(hud, "ButtonLayout/" + g[0] + "/Pressed", "ButtonLayout/" + g[0] + "/Disabled", "ButtonLayout/" + g[0] + "/Notif");
			foreach (string b in g.Skip(1)) Scene.Add(hud, "ButtonLayout/" + g[0] + "/Child/" + b + "/Disabled", "ButtonLayout/" + g[0] + "/Child/" + b + "/Notif");
		}
		// The screens a new game starts with locked, written as a group, or as group/Child/button.
		string[] locked = { "Project/Child/Research", "Employee/Child/HireEmployee", "Market", "Market/Child/Marketing",
			"Market/Child/Exhibition", "Company/Child/MarketShare", "Company/Child/UpgradeOffice", "Shop" };
		foreach (Transform g in hud.FindChild("ButtonLayout"))
		{
			// Inside a group, only Disabled may stay on, and only when the group is locked.
			// Pressed, Child and Notif are hidden. For example, "Market" shows its overlay, while
			// "Project" does not.
			foreach (Transform t in g) t.gameObject.SetActive(t.name == "Disabled" && locked.Contains(g.name));
			if (g.FindChild("Child") != null)
				foreach (Transform b in g.FindChild("Child"))
				{
					b.FindChild("Notif").gameObject.SetActive(false);
					// A child button shows its own overlay when its full path is listed. For
					// example, "Project/Child/Research" is locked even though "Project" is not.
					b.FindChild("Disabled").gameObject.SetActive(locked.Contains(g.name + "/Child/" + b.name));
				}
		}

		UIHUD ui = hud.gameObject.AddComponent<UIHUD>();
		// These UIHUD fields are set by name, so a renamed field makes GetField return null and
		// Set throw.
		Set(ui, "info", hud.FindChild("Info"));
		Set(ui, "_parentList", hud.FindChild("Proggress/List"));
		Set(ui, "_employeeparent", hud.FindChild("Busy/Layout/Employees"));
		Set(ui, "_dialogfield", hud.FindChild("Dialog"));
		Set(ui, "prop1", hud.FindChild("Debugger/Info"));
		Set(ui, "prop2", hud.FindChild("Debugger/Events"));
		Set(ui, "prop3", hud.FindChild("Music"));

		Result(Child(c, "Result"), stats);
		MessageBox(Child(c, "MessageBox"), stats);
		Transform notif = Child(c, "Notif");
		Scene.Add(notif, "Panel/Text/BG/Text:Text");
		Transform mail = Child(c, "Mail");
		Scene.Add(mail, "Notif/Icon:Image", "Notif/Text:Text", "Panel/Content/Name:Text", "Panel/Content/EmailSender:Text",
			"Panel/Content/Subject:Text", "Panel/Content/Avatar/Image:Image", "Panel/Content/EmailContent/View/Replies/Body/Text:Text",
			"Panel/Content/EmailContent/View/Replies/Line", "Panel/Content/EmailContent/View/Replies/Reply0/Text:Text",
			"Panel/Content/EmailContent/View/Replies/Reply1/Text:Text", "Panel/Content/EmailContent/View/Replies/Reply2/Text:Text");
		mail.gameObject.AddComponent<UIEmail>();
		// Needs both an Image and a UIFade.
		Transform fade = Child(c, "Fade");	// UIHUD.fadein/fadeout reach its UIFade
		fade.gameObject.AddComponent<Image>();
		fade.gameObject.AddComponent<UIFade>();

		// The other windows: empty placeholders with the sub-panels UIHUD itself opens, closes or checks.
		string[][] windows = {
			new[] { "Hire", "EmployeeList" }, new[] { "ContractWork", "Confirm2", "AnswerPanel", "SelectEmployee" },
			new[] { "Furniture Shop", "BuyAnimation" }, new[] { "Research", "SelectEmployee" },
			new[] { "Feature", "AnswerPanel", "SelectEmployee", "Featuretool", "Notif", "Confirm", "Confirm2", "NoFeature" },
			new[] { "Marketing", "EmployeeList", "MarketingPanel/SelectMarketing", "MarketingPanel/SelectEmployee" },
			new[] { "Company Profile" }, new[] { "EmployeeList", "Panel/Notif", "Panel/Confirm" }, new[] { "Vacation" },
			new[] { "Training" }, new[] { "FeatureToolTraining" }, new[] { "MarketShare" }, new[] { "GameOver" },
			new[] { "UpgradeConfirm" }, new[] { "Tutorial" }, new[] { "Menu" }, new[] { "Feedback" }, new[] { "Setting" } };
		// w[0] names the window; the other names are sub-panels built under it, each starting
		// inactive.
		foreach (string[] w in windows)
		{
			Transform t = Child(c, w[0]);
			foreach (string sub in w.Skip(1))
			{
				Scene.Add(t, sub);
				t.FindChild(sub).gameObject.SetActive(false);
			}
		}
		// Of the canvas's direct children, only the HUD stays active; the windows wait to be
		// opened.
		foreach (Transform t in c) t.gameObject.SetActive(t == hud);
		// Activating the canvas last lets every UI script on it start with its children already
		// built.
		canvas.SetActive(true);
	}

	// Result: the result panels UIResult.init finds, each with the component the queue calls.
	static void Result(Transform r, string[] stats)
	{
		// Shared path prefixes for the research, training, vacation and contract result panels.
		const string research = "ResearchPanel/Content/", training = "TrainingPanel/TrainingPanelLayout/Content/",
			vacation = "VacationPanel/VacationPanelLayout/Content/", contract = "ContractPanel2/ContractPanelLayout/Content/ContractDetail/";
		Scene.Add(r, "FeaturePanel2/FeaturePanelLayout/Content/Button/CancelButton", research + "ResearchName/Text:Text", research + "Detail/Desc:Text",
			research + "Detail/Unlockable/Research/List", training + "Training/TrainingName:Text", training + "Training/TrainingDesc:Text",
			training + "Image:Image", training + "Result/ResultDetail/Ava/Image:Image", training + "Result/ResultDetail/Ava/Text:Text",
			vacation + "Vacation/VacationName:Text", vacation + "Vacation/VacationDesc:Text", vacation + "Image:Image",
			vacation + "Result/ResultDetail/Ava/Image:Image", vacation + "Result/ResultDetail/Ava/Text:Text",
			contract + "LeftPanel/ContractProp/ContractName:Text", contract + "LeftPanel/ContractProp/ContractDesc:Text");
		// Four unlockable entries for each list: features F0 to F3 and tools T0 to T3.
		for (int i = 0; i < 4; i++)
			Scene.Add(r, research + "Detail/Unlockable/Feature/List/F" + i + ":Text", research + "Detail/Unlockable/Tools/List/T" + i + ":Text");
		foreach (string when in new[] { "Current/", "Prev/" })
		{
			foreach (string s in stats) Scene.Add(r, training + "Result/ResultDetail/StatDetail/" + when + s + ":Text");
			foreach (string s in new[] { "Motivation", "MaxMotivation" }) Scene.Add(r, vacation + "Result/ResultDetail/StatDetail/" + when + s + ":Text");
		}
		Transform feature = r.FindChild("FeaturePanel2");
		Scene.Add(feature, "FeaturePanelLayout/Content/Detail/FeatureName:Text", "FeaturePanelLayout/Content/Detail/FeatureDesc:Text",
			"FeaturePanelLayout/Content/Result/Income/Value:Text", "FeaturePanelLayout/Content/Result/Maintenance/Value:Text");
		foreach (string when in new[] { "Current/", "Prev/" })
			foreach (string s in stats.Take(3)) Scene.Add(feature, "FeaturePanelLayout/Content/Stats/" + when + s + ":Text");
		Scores(feature, "FeaturePanelLayout/", "FeaturePanelLayout/Content/Detail", "FeaturePanelLayout/Content/ScoreDetailLayout",
			"FeaturePanelLayout/Content/Result", "FeaturePanelLayout/Content/Stats", "FeaturePanelLayout/Content/Review/Content");
		Transform contractpanel = r.FindChild("ContractPanel2");
		foreach (string s in new[] { "Payment", "Penalty", "Bonus", "Total" }) Scene.Add(r, contract + "RightPanel/Stats/Detail/PaymentDetail/" + s + "/Ammount:Text");
		Scores(contractpanel, "ContractPanelLayout/", "ContractPanelLayout/Content/ContractDetail/LeftPanel/ContractProp",
			"ContractPanelLayout/Content/ContractDetail/LeftPanel/ScoreDetailLayout", "ContractPanelLayout/Content/ContractDetail/RightPanel/Result",
			"ContractPanelLayout/Content/ContractDetail/RightPanel/Stats/Detail/PaymentDetail", "ContractPanelLayout/Content/ContractDetail/RightPanel/Review/Content");

		// The hire results panel: four candidates, a stat sheet, and arrows to move between
		// candidates.
		Transform hire = Child(r, "HirePanel");
		for (int i = 0; i < 4; i++) Scene.Add(hire, "Candidates/C" + i + "/BG", "Candidates/C" + i + "/Image:Image", "Candidates/C" + i + "/Name:Text");
		Scene.Add(hire, "Content/StatPanel/Image/Name:Text", "Content/StatPanel/Image/CharaImage:Image", "Content/StatPanel/Image/Salary:Text",
			"Content/StatPanel/Skills/Title:Text", "Content/StatPanel/Skills/S1:Text", "Content/StatPanel/Skills/S2:Text",
			"Content/StatPanel/Skills/S3:Text", "Left", "Right", "Empty");
		foreach (string s in stats) Scene.Add(hire, "Content/StatPanel/Stats/" + s + "/Ammount:Text", "Content/StatPanel/Stats/" + s + "/BarBG/Bar:Image");
		UIEmployeeHireSelect hs = hire.gameObject.AddComponent<UIEmployeeHireSelect>();
		hs.cPanel = hire.FindChild("Candidates");
		Set(hs, "skillspanel", hire.FindChild("Content/StatPanel/Skills"));
		Set(hs, "leftarrow", hire.FindChild("Left"));
		Set(hs, "rightarrow", hire.FindChild("Right"));
		Set(hs, "empty", hire.FindChild("Empty"));

		Transform step = Child(r, "FeatureStepPanel");
		const string status = "Content/Content1/Priority/Status/";
		Scene.Add(step, "Title:Text", "Content/Content1/FeatureName:Text", "Content/Content1/Priority/FeatureDesc:Text", "Content/TotalTime:Text",
			"Content/Cost:Text", "Content/Content2/SubTitle:Text", "Content/Content2/List", "Prefab/Tool/ToolName/BG/Text:Text",
			"Prefab/Tool/Desc:Text", "Prefab/Tool/Time:Text", "Prefab/Tool/ToggleButton:Button", "Prefab/Tool/ToggleButton/Text:Text", "Prefab/Tool/Image:Image");
		// Three stat bars, each with the values before and after the change.
		foreach (string s in stats.Take(3)) Scene.Add(step, status + s + "/Ammount:Text", status + s + "/BG/FillAfter:Image", status + s + "/BG/FillAfter/FillBefore:Image");
		step.FindChild("Prefab").gameObject.SetActive(false);	// the tool node prefab
		UIFeatureTool ft = step.gameObject.AddComponent<UIFeatureTool>();
		ft.parent = step.FindChild("Content/Content2/List");
		ft.toolsnode = step.FindChild("Prefab/Tool");

		r.gameObject.AddComponent<UIResult>();
		// Every result panel starts hidden.
		foreach (Transform p in r) p.gameObject.SetActive(false);
	}

	// A UIFeatureContractResult panel: its inspector Transforms and what it finds under them.
	static void Scores(Transform panel, string layout, string detail, string score, string result, string status, string review)
	{
		// One set of score entries per stat, each with its value text, bar image and previous
		// score.
		foreach (string s in new[] { "Tech", "Usability", "Aesthetic" })
			Scene.Add(panel, score + "/" + s + "/ValueText:Text", score + "/" + s + "/Image/Value:Image", score + "/" + s + "/Previous Score:Text");
		foreach (string s in new[] { "Score", "Rating", "Payment" }) Scene.Add(panel, result + "/" + s + "/Value:Text", result + "/" + s + "/Prev:Text");
		Scene.Add(panel, layout + "Skip", review + "/Text/BG/Content:Text", review + "/Avatar/AvaName:Text", review + "/Avatar/BG/Image:Image");
		for (int i = 0; i < 5; i++) Scene.Add(panel, review + "/Avatar/CustomerRating/Star" + i + ":Image");
		// Its private fields point at the Transforms passed in, found by path under the panel.
		UIFeatureContractResult u = panel.gameObject.AddComponent<UIFeatureContractResult>();
		Set(u, "detail", panel.FindChild(detail));
		Set(u, "scoredetail", panel.FindChild(score));
		Set(u, "resultdetail", panel.FindChild(result));
		Set(u, "statusdetail", panel.FindChild(status));
		Set(u, "review", panel.FindChild(review));
		Set(u, "skip", panel.FindChild(layout + "Skip"));
	}

	/// <summary>
	/// Builds the message box: a title, text, image, buttons, four answer buttons, and a hire stat
	/// panel hidden at the start. UIMessageBox is added last, once every child exists.
	/// </summary>
	static void MessageBox(Transform m, string[] stats)
	{
		const string text = "MessageBoxLayout/Content/TextLayout/";
		Scene.Add(m, "MessageBoxLayout/Content/Title:Text", text + "Text:Text", text + "Image:Image", text + "Prop/Button:Button", text + "Prop/Detail:Button",
			"HirePanel/StatPanel/Image/Name:Text", "HirePanel/StatPanel/Image/CharaImage:Image", "HirePanel/StatPanel/Image/Salary:Text",
			"HirePanel/StatPanel/Skills/Title:Text", "HirePanel/StatPanel/Skills/S1:Text", "HirePanel/StatPanel/Skills/S2:Text", "HirePanel/StatPanel/Skills/S3:Text");
		// Four answer buttons, Answer0 to Answer3, each with its own label.
		for (int i = 0; i < 4; i++) Scene.Add(m, text + "Prop/AnswerLayout/Answer" + i + ":Button", text + "Prop/AnswerLayout/Answer" + i + "/Text:Text");
		foreach (string s in stats) Scene.Add(m, "HirePanel/StatPanel/Stats/" + s + "/Ammount:Text", "HirePanel/StatPanel/Stats/" + s + "/BarBG/Bar:Image");
		m.FindChild("HirePanel").gameObject.SetActive(false);
		m.gameObject.AddComponent<UIMessageBox>();
	}

	static Transform Child(Transform parent, string name)
	{
		Transform t = new GameObject(name).transform;
		// Passing false keeps the new child's local position, rotation and scale rather than its
		// world values.
		t.SetParent(parent, false);
		return t;
	}

	/// <summary>
	/// Sets a public or non-public instance field by name. If the name is wrong, GetField returns
	/// null and the call throws a NullReferenceException.
	/// </summary>
	static void Set(object o, string field, object value) =>
		o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(o, value);
}
