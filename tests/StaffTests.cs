/*
 * Drives the game's staff windows (hiring ads, the staff list, training cards, tool training and
 * vacations) through their public methods and button clicks, then advances game days with
 * Boot.RunDays to check what finishes later. Each test starts a fresh game and HUD, then builds
 * its window with Scene.Window, passing the child paths the window looks up, each with an optional
 * ':Component' suffix. The helpers below build the prefabs windows clone, fill private fields by
 * reflection and read the HUD's shared warning. Cash is always checked as a before-and-after
 * difference, so no test depends on the starting amount.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class StaffTests
{
	static readonly string[] Stats = { "Tech", "Aesthetic", "Usability", "Marketing", "Motivation" };

	[Fact]
	public void PlaceAds_takes_the_price_the_candidates_come_after_hiredelay_days_and_hire_costs_a_tenth_of_the_salary()
	{
		// A fixed seed makes the generated candidates, and so the salary checked at the end, the
		// same on every run.
		UnityEngine.Random.InitState(4);
		Game g = Scene.NewGame();
		UIHUD hud = Office.Hud();
		Company c = g.CompanyProperties;
		UIHire ads = OpenHire(hud);
		double cash = c.Cash;
		// PlaceAds buys the ad currently shown, the first hire method, charges its price at once
		// and closes the window.
		ads.PlaceAds();
		Assert.Equal(cash - DataStore.Instance.HireMethod[0].Price, c.Cash);
		Assert.False(ads.gameObject.activeSelf);

		Transform panel = hud.Result.FindChild("HirePanel");
		// The candidates are not ready after exactly hiredelay days but are on the following one;
		// with a hiredelay of 3, the panel is still hidden after day 3 and shows after day 4.
		Boot.RunDays(GameProperties.Instance.hiredelay);
		Assert.False(panel.gameObject.activeInHierarchy);
		Boot.RunDays(1);
		Assert.True(panel.gameObject.activeInHierarchy);
		UIEmployeeHireSelect select = panel.GetComponent<UIEmployeeHireSelect>();
		// The panel offers as many candidates as the ad's EmployeeAmmount, and the running hire
		// has left HireOnProggress by the time they show.
		Assert.Equal(DataStore.Instance.HireMethod[0].EmployeeAmmount, select.EmployeeGenerate.Count);
		Assert.Empty(g.HireOnProggress);

		// changeselected picks the second candidate; hire then charges a tenth of that salary, so
		// a salary of 900 costs 90, and takes the candidate off the offered list.
		select.changeselected(1);
		Employee chosen = select.EmployeeGenerate[1];
		cash = c.Cash;
		select.hire();
		Assert.Contains(chosen, c.Employees);
		Assert.Equal(cash - chosen.Salary / 10, c.Cash);
		Assert.DoesNotContain(chosen, select.EmployeeGenerate);
	}

	[Fact]
	public void An_ad_above_the_cash_warns_and_hires_no_one_and_a_running_hire_hides_the_ads()
	{
		Game g = Scene.NewGame();
		UIHUD hud = Office.Hud();
		Company c = g.CompanyProperties;
		UIHire ads = OpenHire(hud);
		// Both the company cash and GameManager's cashtemp are set together, one below the first
		// ad's price; the refusal leaves cash exactly there.
		c.Cash = GameManager.Instance.cashtemp = DataStore.Instance.HireMethod[0].Price - 1;
		ads.PlaceAds();
		Assert.Empty(g.HireOnProggress);
		Assert.Equal(DataStore.Instance.HireMethod[0].Price - 1, c.Cash);
		Assert.StartsWith("Whoops", Warning(hud));

		// With enough cash the ad is queued; reopening the window while that hire runs shows its
		// Notif child in place of the Panel.
		c.Cash = GameManager.Instance.cashtemp = 10000;
		ads.PlaceAds();
		Assert.Single(g.HireOnProggress);
		ads.gameObject.SetActive(true);
		Assert.True(ads.transform.FindChild("Notif").gameObject.activeSelf);
		Assert.False(ads.transform.FindChild("Panel").gameObject.activeSelf);
	}

	[Fact]
	public void The_staff_window_sets_a_salary_and_fires_for_half_a_salary()
	{
		Game g = Scene.NewGame();
		UIHUD hud = Office.Hud();
		Company c = g.CompanyProperties;
		// Newcomer adds a second employee, so the list holds the CEO as row 0 and the newcomer as
		// row 1.
		Employee e = Newcomer();
		UIEmployeeSelect staff = OpenStaff(hud);
		Transform list = staff.transform.FindChild("Panel/Content/List");
		Assert.Equal(2, list.childCount);
		list.GetChild(1).GetComponent<Button>().onClick.Invoke();

		staff.SetSalary("901");
		Assert.Equal(901, e.Salary);
		Assert.Equal("$ 901/Month", staff.transform.FindChild("Panel/Content/EmployeeDetail/Salary").GetComponent<Text>().text);

		double cash = c.Cash;
		// Fire only opens the confirmation; fireEMployee removes the employee and charges half the
		// salary: 901 / 2 = 450.5, charged as 450. The list then drops to the CEO's row.
		staff.Fire();
		Assert.True(staff.transform.FindChild("Panel/Confirm").gameObject.activeSelf);
		staff.fireEMployee();
		Assert.DoesNotContain(e, c.Employees);
		Assert.Equal(cash - 450, c.Cash);
		Assert.Equal(1, list.childCount);
	}

	[Fact]
	public void Fire_refuses_the_CEO_and_a_busy_employee()
	{
		Game g = Scene.NewGame();
		UIHUD hud = Office.Hud();
		Company c = g.CompanyProperties;
		Employee e = Newcomer();
		// A busy newcomer and the CEO are the two cases Fire has to refuse.
		e.Available = false;
		UIEmployeeSelect staff = OpenStaff(hud);
		Transform notif = staff.transform.FindChild("Panel/Notif");
		// Notif is hidden before each attempt so the assertion sees the warning of that click
		// alone; neither row ever reaches the Confirm dialog, and no one leaves.
		foreach (int i in new[] { 0, 1 })
		{
			notif.gameObject.SetActive(false);
			staff.transform.FindChild("Panel/Content/List").GetChild(i).GetComponent<Button>().onClick.Invoke();
			staff.Fire();
			Assert.True(notif.gameObject.activeSelf);
			Assert.False(staff.transform.FindChild("Panel/Confirm").gameObject.activeSelf);
		}
		Assert.Equal(2, c.Employees.Count);
	}

	[Fact]
	public void A_training_card_sends_the_employee_and_the_stats_rise_when_it_ends()
	{
		Game g = Scene.NewGame();
		UIHUD hud = Office.Hud();
		Company c = g.CompanyProperties;
		Employee e = Newcomer();
		float tech = e.Stats["tech"].Value, max = e.Stats["tech"].Max;
		UITraining2 training = Scene.Window<UITraining2>("Training", hud.transform.parent, "Panel/List");
		// The card list and the card prefab are public fields set by the test; SetSelectedEmployee
		// then fills the list with cards built from that prefab.
		training.buttonParent = training.transform.FindChild("Panel/List");
		training.trainingvacationnode = Card();
		training.SetSelectedEmployee(e);
		Training course = DataStore.Instance.TrainingList[0];	// tech, the first card
		double cash = c.Cash;
		// The first card's button starts the course: cost times the game's Trainingcostmultiplier,
		// compared to three decimal places because the product is floating point.
		training.buttonParent.GetChild(0).FindChild("Detail/Image/Button").GetComponent<Button>().onClick.Invoke();
		Assert.Equal(cash - course.cost * g.Multi.Trainingcostmultiplier, c.Cash, 3);
		Assert.False(e.Available);
		Assert.Equal("On Training", e.Activity);
		Assert.False(training.gameObject.activeSelf);

		// When course.time days have passed the TrainingPanel result shows, tech has risen by 5 to
		// 10, its maximum by exactly 5, and the employee is free again.
		Boot.RunDays(course.time);
		Assert.True(hud.Result.FindChild("TrainingPanel").gameObject.activeInHierarchy);
		Assert.InRange(e.Stats["tech"].Value, tech + 5, tech + 10);
		Assert.Equal(max + 5, e.Stats["tech"].Max);
		Assert.True(e.Available);
		Assert.Equal(1, g.Trainingcount);
		Assert.Empty(g.TrainingOnProggress);
	}

	[Fact]
	public void A_skill_with_no_training_is_passed_over_by_both_training_screens()
	{
		Scene.NewGame();
		UIHUD hud = Office.Hud();
		Employee e = Newcomer();
		// With that entry gone, the cards come out in TrainingList order, one per remaining entry.
		DataStore.Instance.TrainingList.RemoveAt(1);	// no usability training
		UITraining2 cards = Scene.Window<UITraining2>("Training", hud.transform.parent, "Panel/List");
		cards.buttonParent = cards.transform.FindChild("Panel/List");
		cards.trainingvacationnode = Card();
		cards.SetSelectedEmployee(e);
		Assert.Equal(new[] { "Coding Course", "Design Class", "Marketing Seminar" },
			Enumerable.Range(0, cards.buttonParent.childCount).Select(i => cards.buttonParent.GetChild(i).FindChild("Detail/Name").GetComponent<Text>().text));

		if (EventSystem.current == null) new GameObject("EventSystem").AddComponent<EventSystem>();
		const string p = "Panel/Content/";
		UITraining one = Scene.Window<UITraining>("OneTraining", hud.transform.parent, p + "TrainingImage:Image", p + "TrainingName:Text",
			p + "TrainingDescription:Text", p + "Button/Text:Text", p + "LeftArrowButton", p + "RightArrowButton", p + "TrainingEffect:Text", p + "TrainingTime:Text");
		one.SetSelectedEmployee(e);
		Text name = one.transform.FindChild(p + "TrainingName").GetComponent<Text>();
		// setSelected moves by the given step from the current training: +1 from Coding Course
		// lands on Design Class, and -1 steps back.
		one.setSelected(1);
		Assert.Equal("Design Class", name.text);
		one.setSelected(-1);
		Assert.Equal("Coding Course", name.text);
	}

	[Fact]
	public void Sendtraining_adds_the_tool_to_the_employees_skills_the_next_day()
	{
		Game g = Scene.NewGame();
		UIHUD hud = Office.Hud();
		Company c = g.CompanyProperties;
		Employee e = Newcomer();
		// The tool row prefab; the Button lets the test click a row the way a player selects a
		// tool.
		Transform node = Node("ToolNode", "SelectedBG", "Content/Name:Text", "Content/Category:Text",
			"Content/Stats/Tech/Value:Text", "Content/Stats/Usability/Value:Text", "Content/Stats/Aesthetic/Value:Text");
		node.gameObject.AddComponent<Button>();
		const string d = "Panel/Content/Content/";
		// The setup callback hands the window its row prefab and the employee to train.
		UIFeatureToolTraining tools = Scene.Window<UIFeatureToolTraining>("FeatureToolTraining", hud.transform.parent, t => { t.featuretoolnode = node; t.setselectedemployee(e); },
			"Panel/Content/List/Scroll/DynamicList/Panel", d + "Name:Text", d + "Time:Text", d + "Description:Text", d + "Image:Image",
			d + "Effect:Text", d + "Cost:Text", d + "Button/Text:Text", d + "Notif");
		// Clicking the third row selects FeatureTool entry 2, the one whose cost and skill index
		// are checked below.
		tools.transform.FindChild("Panel/Content/List/Scroll/DynamicList/Panel").GetChild(2).GetComponent<Button>().onClick.Invoke();
		double cash = c.Cash;
		tools.sendtraining();
		// Tool training costs five times the tool's Cost and takes the employee off work at once.
		Assert.Equal(cash - DataStore.Instance.FeatureTool[2].Cost * 5, c.Cash);
		Assert.False(e.Available);

		// One day later the tool's index, 2, is the employee's only skill and the employee is
		// free.
		Boot.RunDays(1);
		Assert.Equal(new[] { 2 }, e.Skillslist);
		Assert.True(e.Available);
		Assert.Equal("Free", e.Activity);
		Assert.Empty(g.FeaturetoolTrainingOnProggress);
	}

	[Fact]
	public void SendVacation_sends_the_employee_away_and_brings_them_back_more_motivated()
	{
		Game g = Scene.NewGame();
		UIHUD hud = Office.Hud();
		Company c = g.CompanyProperties;
		Employee e = Newcomer();
		e.Motivation.Value = 50;
		UIVacation2 vacation = OpenVacation(hud, e);
		Vacation dayoff = DataStore.Instance.VacationList[0];
		double cash = c.Cash;
		// The first card sends the employee on the first vacation, at its cost times
		// Vacationcostmultiplier.
		vacation.transform.FindChild("Panel/List").GetChild(0).FindChild("Detail/Image/Button").GetComponent<Button>().onClick.Invoke();
		Assert.Equal(cash - dayoff.cost * g.Multi.Vacationcostmultiplier, c.Cash, 3);
		Assert.Equal("On Vacation", e.Activity);
		Assert.False(e.Available);
		Assert.False(vacation.gameObject.activeSelf);

		// After dayoff.time days the VacationPanel result shows and motivation is 50 plus the
		// vacation's increment.
		Boot.RunDays(dayoff.time);
		Assert.True(hud.Result.FindChild("VacationPanel").gameObject.activeInHierarchy);
		Assert.Equal(50 + dayoff.motivationincrement, e.Motivation.Value);
		Assert.True(e.Available);
		Assert.Equal(1, g.Vacationcount);
		Assert.Empty(g.VacationOnProgress);
	}

	[Fact]
	public void At_full_motivation_only_a_vacation_that_raises_the_maximum_goes()
	{
		Game g = Scene.NewGame();
		UIHUD hud = Office.Hud();
		Company c = g.CompanyProperties;
		Employee e = Newcomer();
		UIVacation2 vacation = OpenVacation(hud, e);
		double cash = c.Cash;
		// The newcomer starts at full motivation, so vacation 0 is refused with a warning, no
		// charge and no change to availability; vacation 1 raises the maximum and is queued.
		vacation.SendVacation(0);
		Assert.Equal("Can't increase employee motivation anymore", Warning(hud));
		Assert.Empty(g.VacationOnProgress);
		Assert.Equal(cash, c.Cash);
		Assert.True(e.Available);

		vacation.SendVacation(1);
		Assert.Single(g.VacationOnProgress);
	}

	static Employee Newcomer()
	{
		// Seeding before generating gives every test the same newcomer, which AddEmployee then
		// puts on the company's staff.
		UnityEngine.Random.InitState(5);
		Employee e = GameManager.Instance.generateEmployee2(3, new string[0]);
		GameManager.Instance.AddEmployee(e);
		return e;
	}

	static string Warning(UIHUD hud)
	{
		// The shared warning sits beside the HUD, under its parent; null when it is hidden, so a
		// text assertion fails if no warning was shown.
		Transform n = hud.transform.parent.FindChild("Notif");
		return n.gameObject.activeSelf ? n.FindChild("Panel/Text/BG/Text").GetComponent<Text>().text : null;
	}

	static UIHire OpenHire(UIHUD hud)
	{
		if (EventSystem.current == null) new GameObject("EventSystem").AddComponent<EventSystem>();	// a UI scene holds one
		const string p = "Panel/Content/";
		return Scene.Window<UIHire>("Hire", hud.transform.parent, p + "HireMethod:Text", p + "Image:Image", p + "Button/Text:Text",
			p + "Description:Text", p + "LeftArrowButton", p + "RightArrowButton", p + "Number:Text", "Notif");
	}

	static UIEmployeeSelect OpenStaff(UIHUD hud)
	{
		// The list row prefab, one clone per employee, with a Button so tests can click a row.
		Transform row = Node("EmployeeNode", "Name:Text", "Activity:Text", "Image/CharacterImage:Image", "SelectedBG", "BG:Image");
		row.gameObject.AddComponent<Button>();
		Transform skill = Node("SkillNode");
		skill.gameObject.AddComponent<Text>();
		const string p = "Panel/Content/";
		foreach (string s in Stats) Scene.Add(row, "Stats/" + s + "/Value:Text");
		// Fixed detail children, then two per stat, a Value text and a BarBG/Bar image, so ten
		// more paths for the five stats.
		string[] children = new[] { p + "EmployeeDetail/InputSalary", p + "EmployeeDetail/Name:Text", p + "EmployeeDetail/Salary:Text",
			p + "EmployeeDetail/Image/CharacterImage:Image", p + "Buttons/Fire", p + "Buttons/Salary1", p + "Buttons/Salary2",
			p + "Buttons/TrainButton", p + "Buttons/VacationButton", p + "Buttons/Train2Button", p + "Notif2:Text", p + "Skills", p + "List",
			"Panel/Notif/Panel/Text/BG/Text:Text", "Panel/Confirm" }
			.Concat(Stats.SelectMany(s => new[] { p + "Stats/" + s + "/Value:Text", p + "Stats/" + s + "/BarBG/Bar:Image" })).ToArray();
		// Public fields are assigned directly; the rest are private and go through Set, so each
		// name has to match the field exactly.
		return Scene.Window<UIEmployeeSelect>("EmployeeList", hud.transform.parent, t =>
		{
			Transform b = t.transform.FindChild(p + "Buttons");
			t.firebutton = b.FindChild("Fire");
			t.salarybutton1 = b.FindChild("Salary1");
			t.salarybutton2 = b.FindChild("Salary2");
			t.skillsnode = skill;
			Set(t, "employeenode", row);
			Set(t, "buttonParent", t.transform.FindChild(p + "List"));
			Set(t, "SkillPanel", t.transform.FindChild(p + "Skills"));
			Set(t, "StatsPanel", t.transform.FindChild(p + "Stats"));
			Set(t, "notif2", t.transform.FindChild(p + "Notif2"));
			Set(t, "notif", t.transform.FindChild("Panel/Notif"));
			Set(t, "confirm", t.transform.FindChild("Panel/Confirm"));
		}, children);
	}

	static UIVacation2 OpenVacation(UIHUD hud, Employee e)
	{
		return Scene.Window<UIVacation2>("Vacation", hud.transform.parent, t =>
		{
			Set(t, "buttonParent", t.transform.FindChild("Panel/List"));
			Set(t, "trainingvacationnode", Card());
			t.SelectedEmployee = e.Employeename;
		}, "Panel/List");
	}

	// The card UITraining2 and UIVacation2 clone per entry.
	static Transform Card()
	{
		return Node("Card", "Detail/Name:Text", "Detail/Name/Time:Text", "Detail/Desc:Text", "Detail/Effect:Text",
			"Detail/Image/Button:Button", "Detail/Image/Button/Text:Text", "Lock", "Image/img:Image");
	}

	// A prefab a window clones: a loose object holding the children it finds.
	static Transform Node(string name, params string[] children)
	{
		GameObject go = new GameObject(name);
		Scene.Add(go.transform, children);
		return go.transform;
	}

	static void Set(object o, string field, object v)
	{
		// With these flags GetField finds only non-public instance fields declared on the object's
		// own type; a wrong name returns null and SetValue then throws NullReferenceException.
		o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(o, v);
	}
}
