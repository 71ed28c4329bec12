/*
 * Drives the game's four kinds of staff work from a seeded new game through each window's buttons
 * to the company's records and cash, checking costs, staff availability and results at each stage.
 * Each window is built in code: Place finds or creates the object, and Win builds its children
 * from path specs that Build and Expand unfold. Win then adds the window's script and fills its
 * fields by reflection, and the caller activates it. Tests press buttons by calling the scripts'
 * methods or Click, and Until runs Scene frames until a result panel shows. Cash, users or income
 * are read just before the step whose effect is measured.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The work the staff take on: features, contracts, research, marketing, each from its window to its result.
public class WorkTests
{
	[Fact]
	public void A_feature_starts_with_the_chosen_staff_and_answer_passes_its_tool_stage_and_is_released()
	{
		// NewGame comes first because it reseeds Unity's random generator, so the founder and the
		// offers this test relies on are the same each run.
		Game g = NewGame();
		// Passing the HUD's parent to Feature puts the window on the HUD's own "Feature"
		// placeholder when one exists.
		UIHUD hud = Office.Hud();
		Company c = g.CompanyProperties;
		Employee ceo = c.Employees[0];
		ceo.Skillslist.Add(0);	// a tool of the first stage, gathering requirements
		UIFeature3 w = Feature(hud.transform.parent);
		// This is the UIEmployeeResearchSelect2 that Picker built under the window and Win wired
		// into selectemployee.
		var staff = w.selectemployee.GetComponent<UIEmployeeResearchSelect2>();
		// Cash is read just before starting, so the check below sees only the feature's cost of
		// 500.
		double cash = c.Cash;

		w.selectEmployee();	// the button of the node shown on opening, the first generic feature
		// The first node is the founder, as the EmployeeID check below shows; answer then moves on
		// to the answer panel, where the sliders are set to 3, 3 and 4.
		Click(staff.parentnode.GetChild(0));
		staff.answer();
		w.setTech(3); w.setUsability(3); w.setAesthetic(4);
		w.goDevelopFeature();

		// Single fails unless exactly one feature is in progress; its ID, staff and answer show
		// the window passed the choices on.
		FeatureProggress f = g.FeatureOnProgress.Single();
		Assert.Equal(10001, f.FeatureID);
		Assert.Equal(new[] { ceo.Employeename }, f.EmployeeID);
		Assert.Equal(new float[] { 3, 3, 4 }, f.Answer);
		Assert.False(ceo.Available);
		Assert.Equal(cash - 500, c.Cash);
		Assert.False(w.gameObject.activeSelf);

		UIResult r = hud.Result.GetComponent<UIResult>();
		// The tool stage comes only as game time passes, so frames run until its panel appears.
		Until(() => Shown(hud, "FeatureStepPanel"));
		UIFeatureTool tool = r.Featuretool.GetComponent<UIFeatureTool>();
		// Cash is read again so that only the tool's cost of 100 is measured.
		cash = c.Cash;
		Click(tool.parent.GetChild(0).Find("ToggleButton"));
		tool.apply();
		Assert.Equal(cash - 100, c.Cash);
		// Applying the tool moves the progress on to DesigningFeature and sets Toolsmodifieru to
		// 2.
		Assert.Equal(FeatureToolCategory.DesigningFeature, f.Proggress);
		Assert.Equal(2, f.Toolsmodifieru);

		Until(() => Shown(hud, "FeaturePanel2"));
		// Users and income are read before the result is applied, so the rise checked after three
		// days comes from the release.
		float users = GameManager.Instance.usertemp;
		double income = GameManager.Instance.getcompanyincome();
		r.applyresult();
		FeatureResult done = c.CompanyFeatures.Single();
		Assert.Equal(10001, done.featureID);
		Assert.Equal(r.Featureresult.score, done.score);
		Assert.True(ceo.Available);
		Assert.Empty(g.FeatureOnProgress);
		Boot.RunDays(3);	// the new users come in over the next days
		Assert.True(GameManager.Instance.usertemp > users);
		Assert.True(GameManager.Instance.getcompanyincome() > income);
	}

	[Fact]
	public void A_feature_cancelled_at_its_result_is_offered_again_once()
	{
		Game g = NewGame();
		UIHUD hud = Office.Hud();
		UIFeature3 w = Feature(hud.transform.parent);
		// This skips the answer step and the sliders, and goes straight from choosing staff to
		// development.
		w.selectEmployee();
		Click(w.selectemployee.GetComponent<UIEmployeeResearchSelect2>().parentnode.GetChild(0));
		w.goDevelopFeature();
		Until(() => Shown(hud, "FeaturePanel2"));
		// Cancelling at the result panel neither records the feature nor leaves it in progress.
		hud.Result.GetComponent<UIResult>().featureCancel();
		Assert.Empty(g.FeatureOnProgress);
		Assert.Empty(g.CompanyProperties.CompanyFeatures);
		// Assert.Single with a value checks that 10001 appears exactly once, so the feature is
		// offered again without a duplicate entry.
		Assert.Single(g.CompanyProperties.AvailableFeatures, 10001);
	}

	[Fact]
	public void A_feature_result_without_a_review_ends_and_skipped_for_an_owned_feature_shows_the_earlier_scores()
	{
		Game g = NewGame();
		UIHUD hud = Office.Hud();
		DataStore d = DataStore.Instance;
		// Emptying all seven review lists, neutral and good or bad per score, leaves the result
		// nothing to quote.
		foreach (FeatureReview r in new[] { d.featurereviewneutral, d.featurereviewgoodtech, d.featurereviewbadtech, d.featurereviewgoodusab,
			d.featurereviewbadusab, d.featurereviewgoodaes, d.featurereviewbadaes }) r.review = new string[0];
		// The feature is put into progress directly, without the window, with the founder and an
		// answer of 3, 3 and 4.
		FeatureProggress f = new FeatureProggress(10001, new List<string> { g.CompanyProperties.Employees[0].Employeename }, new float[] { 3, 3, 4 });
		g.FeatureOnProgress.Add(f);
		Until(() => Shown(hud, "FeaturePanel2"));
		Transform panel = hud.Result.Find("FeaturePanel2"), skip = panel.Find("FeaturePanelLayout/Skip");
		Until(() => !skip.gameObject.activeSelf);	// the animation ends with no review to show
		Assert.False(panel.Find("FeaturePanelLayout/Content/Review").gameObject.activeSelf);
		hud.transform.parent.Find("Feature").gameObject.AddComponent<UIFeature3>();	// UIHUD hands it the features the release unlocks
		hud.Result.GetComponent<UIResult>().applyresult();
		FeatureResult done = g.CompanyProperties.CompanyFeatures.Single();

		// setdetail runs again with the same progress object, now for a feature the company owns;
		// stopping the animation shows the final text at once.
		panel.GetComponent<UIFeatureContractResult>().setdetail(f);	// the owned feature's next result, skipped at once
		panel.GetComponent<UIFeatureContractResult>().stopfeatureanimation();
		Transform score = panel.Find("FeaturePanelLayout/Content/ScoreDetailLayout");
		// Each earlier score is shown rounded to one decimal in the order Tech, Usability,
		// Aesthetic; for example, a scoret of 3.46 reads "Previous Score : 3.5".
		Assert.Equal(new[] { done.scoret, done.scoreu, done.scorea }.Select(x => "Previous Score : " + Math.Round(x, 1)),
			new[] { "Tech", "Usability", "Aesthetic" }.Select(s => score.Find(s + "/Previous Score").GetComponent<Text>().text));
		Assert.Equal("Before : " + Math.Round(done.score, 1), panel.Find("FeaturePanelLayout/Content/Result/Score/Prev").GetComponent<Text>().text);
	}

	[Fact]
	public void A_feature_is_refused_without_the_cash_or_outside_the_company_focus()
	{
		Game g = NewGame();
		Company c = g.CompanyProperties;
		c.AvailableFeatures.Add(20001);	// News Feed (social media), as Landing Page's release unlocks it
		// With no parent, the window sits at the scene root rather than on a HUD placeholder.
		UIFeature3 w = Feature(null);
		var staff = w.selectemployee.GetComponent<UIEmployeeResearchSelect2>();
		// Adding 499 minus the current cash leaves exactly 499.
		GameManager.Instance.Addcash(499 - c.Cash);	// Landing Page costs 500

		w.selectEmployee();
		// The warning shows and the staff picker stays closed.
		Assert.True(w.warn.gameObject.activeSelf);
		Assert.False(staff.gameObject.activeSelf);

		// with the cash, but a social media feature while the company has no focus
		GameManager.Instance.Addcash(4000);
		// Calling setdetail(true) on the News Feed node is how the test chooses it in place of
		// Landing Page.
		w.treeparent.Find("socialmedia/News Feed").GetComponent<FeatureNode3>().setdetail(true);
		w.selectEmployee();
		Click(staff.parentnode.GetChild(0));
		w.goDevelopFeature();
		// The window shows its nofeature panel instead of starting the feature; cash stays at 499
		// + 4000 = 4499 and the founder stays free.
		Assert.True(w.nofeature.gameObject.activeSelf);
		Assert.Empty(g.FeatureOnProgress);
		Assert.Equal(4499, c.Cash);
		Assert.True(c.Employees[0].Available);
	}

	[Fact]
	public void A_contract_is_offered_taken_with_the_chosen_staff_and_paid_in_full()
	{
		Game g = NewGame();
		UIHUD hud = Office.Hud();
		Company c = g.CompanyProperties;
		Employee ceo = c.Employees[0];
		Assert.Equal(5, g.Availablecontract.Count);	// the first offers, the easiest ones
		Assert.All(g.Availablecontract, x => Assert.Equal(1, x.ContractDifficulty));
		UIContractHUD w = Contract(hud.transform.parent);
		var staff = w.employeepanel.GetComponent<UIEmployeeResearchSelect2>();
		// FindIndex gives -1 when no offer has Recommended 1, and the indexer below would then
		// throw; the test depends on the seeded game holding one.
		int pick = g.Availablecontract.FindIndex(x => x.Recommended == 1);	// one the founder can do alone
		Contract offer = g.Availablecontract[pick];

		w.setselected(pick);
		w.selectemployee();
		Click(staff.parentnode.GetChild(0));
		staff.answer();
		// The answer is set to the offer's own T, U and A values.
		w.settech(offer.T); w.setusa(offer.U); w.setaes(offer.A);
		w.takejob();

		ContractProggress cp = g.ContractOnProggress.Single();
		Assert.Equal(offer.ContractName, cp.ContractName);
		Assert.Equal(offer.ContractReward, cp.Reward);
		Assert.DoesNotContain(offer, g.Availablecontract);
		Assert.Equal("Working On Contract Work", ceo.Activity);
		Assert.False(w.gameObject.activeSelf);

		UIResult r = hud.Result.GetComponent<UIResult>();
		Until(() => Shown(hud, "ContractPanel2"));
		// Cash is read once the panel shows, so the reward is the only change measured.
		double cash = c.Cash;
		r.contractdone();
		Assert.Equal(cash + offer.ContractReward, c.Cash);
		Assert.Equal(offer.ContractName, c.Companycontract.Single().Contractname);
		Assert.True(ceo.Available);
		Assert.Empty(g.ContractOnProggress);

		// Refreshing with false fills the offers back up to five after one was taken.
		GameManager.Instance.refreshcontract(false);
		Assert.Equal(5, g.Availablecontract.Count);
	}

	[Fact]
	public void A_contract_under_its_minimum_score_pays_less_and_costs_motivation()
	{
		Game g = NewGame();
		UIHUD hud = Office.Hud();
		Company c = g.CompanyProperties;
		// A new hire is added and given the contract directly, bypassing the window.
		Employee e = GameManager.Instance.generateEmployee2(1, new string[0]);
		GameManager.Instance.AddEmployee(e);
		foreach (FloatWithMax s in e.Stats.Values) s.Value = 0.5f;	// too weak for any offer
		Contract offer = g.Availablecontract[0];
		// The answer puts all ten points into tech.
		ContractProggress cp = new ContractProggress(offer, new List<string> { e.Employeename }, new float[] { 10, 0, 0 }, offer.Imgindex);
		g.ContractOnProggress.Add(cp);

		UIResult r = hud.Result.GetComponent<UIResult>();
		Until(() => Shown(hud, "ContractPanel2"));
		// The score comes from contractscore before contractdone, so the pay and the motivation
		// can be checked against it.
		float score = GameManager.Instance.contractscore(cp).ContractScore, motivation = e.Motivation.Value;
		double cash = c.Cash;
		r.contractdone();
		// InRange requires a score of at least 0.1 and at least 0.1 below cp.Min.
		Assert.InRange(score, 0.1f, cp.Min - 0.1f);
		// Pay scales with the square of score over minimum: Reward 1000, Min 4 and score 2 give
		// 1000 × 2 × 2 / 4 / 4 = 250. The final 3 is the number of decimal places compared.
		Assert.Equal(cash + cp.Reward * score * score / cp.Min / cp.Min, c.Cash, 3);
		// Motivation drops a flat 5 plus 25 times the shortfall's share of the minimum: Min 4 and
		// score 2 give a drop of 5 + 2 / 4 × 25 = 17.5.
		Assert.Equal(motivation - 5 - (cp.Min - score) / cp.Min * 25, e.Motivation.Value, 3);
	}

	[Fact]
	public void Research_starts_with_the_chosen_staff_and_at_its_points_is_the_company_s_and_unlocks_what_follows()
	{
		Game g = NewGame();
		UIHUD hud = Office.Hud();
		Company c = g.CompanyProperties;
		Employee ceo = c.Employees[0];
		hud.transform.parent.Find("Feature").gameObject.AddComponent<UIFeature3>();	// UIHUD hands it the features research unlocks
		// Making Cloud Hosting available puts it where the test expects it, as the list's first
		// node.
		GameManager.Instance.addavailableresearch("Cloud Hosting");
		UIResearch2 w = Research(hud.transform.parent);
		var staff = w.selectemployee.GetComponent<UIEmployeeResearchSelect2>();
		double cash = c.Cash;

		// The node's ActButton opens the staff picker for that research.
		Click(w.researchlist2.GetChild(0).Find("Image/ActButton"));
		Click(staff.parentnode.GetChild(0));
		w.goresearch2();

		ResearchProggress r = g.ResearchOnProgress.Single();
		Assert.Equal("Cloud Hosting", r.ResearchID.name);
		Assert.Equal(new[] { ceo.Employeename }, r.EmployeeID);
		Assert.False(ceo.Available);
		Assert.Equal(cash - 800, c.Cash);

		Until(() => Shown(hud, "ResearchPanel"));
		// The panel shows only once the points reach the research's statValue.
		Assert.True(r.ResearchPoint >= r.ResearchID.statValue);
		Assert.True(c.containResearch("Cloud Hosting"));
		Assert.Contains(10003, c.AvailableFeatures);	// User Profile, which needed it
		Assert.False(GameManager.Instance.needresearch(DataStore.Instance.getFeaturebyID(10003)));
		// Finishing also makes Encryption available to research.
		Assert.True(c.containAvailableResearch("Encryption"));
		Assert.True(ceo.Available);
		Assert.Empty(g.ResearchOnProgress);
	}

	[Fact]
	public void The_research_list_starts_the_research_its_panel_shows()
	{
		Game g = NewGame();
		// Two hires give three staff, one for each round of the loop below.
		for (int i = 0; i < 2; i++) GameManager.Instance.AddEmployee(GameManager.Instance.generateEmployee2(1, new string[0]));
		Transform t = Place(null, "Research");
		// This older window uses UIEmployeeResearchSelect with the shared Staff specs; the detail
		// texts built next are where the shown name is read from.
		UIEmployeeResearchSelect staff = Win<UIEmployeeResearchSelect>(Place(t, "SelectEmployee"), "employeeNode=Node buttonParent=Panel/Content/List", Staff);
		Build(t, "ResearchDetail/{ResearchName|ResearchPrice|ResearchDesc|ResearchScope}:Text");
		UIResearchScript w = t.gameObject.AddComponent<UIResearchScript>();
		t.gameObject.SetActive(true);
		staff.gameObject.SetActive(true);
		Text shown = t.Find("ResearchDetail/ResearchName").GetComponent<Text>();

		w.SetSelected(1);
		for (int i = 0; i < 3; i++)
		{
			if (i == 2) w.SetSelected(DataStore.Instance.ResearchList.Count);	// past the list: the panel keeps what it shows
			// Each round records the name on the panel, picks staff member i from a freshly
			// updated list and starts research; the i-th entry must carry that name.
			string name = shown.text;
			staff.UpdateEmployeeList();
			Click(staff.transform.Find("Panel/Content/List").GetChild(i));
			w.goResearch();	// the first time the second research, then again without choosing
			Assert.Equal(name, g.ResearchOnProgress[i].ResearchID.Name);
		}
	}

	[Fact]
	public void Marketing_charges_its_cost_and_at_its_end_adds_its_result_to_the_company_s_marketing()
	{
		Game g = NewGame();
		UIHUD hud = Office.Hud();
		Company c = g.CompanyProperties;
		Employee ceo = c.Employees[0];
		UiMarketing2 w = Marketing(hud.transform.parent);
		UISelectMarketing pick = w.selectmarketing.GetComponent<UISelectMarketing>();
		double cash = c.Cash;

		// Region 0 is chosen and the campaign picker is opened by hand before campaign 1, variant
		// 0 is picked.
		w.selectregion(0);
		w.selectmarketing.gameObject.SetActive(true);
		pick.setselectedmarketing(1);	// Online Ads, its one variant
		pick.setselectedvariant(0);
		// gotoselectemployee opens the staff list; clicking its first entry and developing starts
		// the campaign.
		w.gotoselectemployee();
		Click(w.selectemployee.Find("Panel/Content/List").GetChild(0));
		w.godevelopmarketing();

		MarketingProggress m = g.MarketingOnProggress.Single();
		Assert.Equal(new[] { 1, 0, 0 }, new[] { m.Marketingindex, m.Variant, m.Region });
		ceo.Stats["tech"].Value = 1;	// weaker in tech than in marketing
		float points = m.Points;
		m.domarketing();	// a day's work counts the marketing stat, the one the staff were ranked by
		// For example, a marketing stat of 5 and an efficiency of 0.8 add 4 points per call; the
		// tech stat of 1 set above plays no part.
		Assert.Equal(points + ceo.Stats["marketing"].Value * ceo.geteffeiciency(), m.Points, 3);
		// Whichever detail panel is active holds the running campaigns; row "0" is the first of
		// them.
		Transform row = (w.detailpanel1.gameObject.activeSelf ? w.detailpanel1 : w.detailpanel2).Find("Panel/Content/ActiveMarketing/Scroll/ScrollHelper/Content/0");
		Assert.Equal("Everyone", row.Find("Content/Variant").GetComponent<Text>().text);
		Assert.False(ceo.Available);
		Assert.Equal(cash - 2000, c.Cash);

		w.gameObject.SetActive(false);	// closed: the game goes on
		// Frames run until the campaign finishes and leaves the in-progress list.
		Until(() => g.MarketingOnProggress.Count == 0);
		MarketingResult done = c.Companymarketing.Single();
		Assert.Equal(new[] { 1, 0, 0 }, new[] { done.marketingindex, done.marketingvariant, done.region });
		Assert.True(done.score > 0);
		Assert.True(ceo.Available);
	}

	[Fact]
	public void Research_costing_all_the_cash_and_marketing_without_staff_or_already_running_there_are_refused()
	{
		Game g = NewGame();
		Company c = g.CompanyProperties;
		GameManager.Instance.addavailableresearch("Cloud Hosting");
		GameManager.Instance.Addcash(800 - c.Cash);	// just its cost
		UIResearch2 r = Research(null);
		Click(r.researchlist2.GetChild(0).Find("Image/ActButton"));
		// Research whose cost equals all the cash does not open the staff picker.
		Assert.False(r.selectemployee.gameObject.activeSelf);

		// After adding 4000, cash is 4800 for the marketing checks.
		GameManager.Instance.Addcash(4000);
		UiMarketing2 w = Marketing(null);
		UISelectMarketing pick = w.selectmarketing.GetComponent<UISelectMarketing>();
		Transform notif = w.selectemployee.Find("Panel/Content/Notif");
		w.selectregion(0);
		w.selectmarketing.gameObject.SetActive(true);
		w.gotoselectemployee();	// no campaign chosen
		Assert.True(w.selectmarketing.Find("Warning").gameObject.activeSelf);
		pick.setselectedmarketing(0);
		pick.setselectedvariant(0);
		w.gotoselectemployee();
		w.godevelopmarketing();	// no one chosen
		// Developing without staff shows Notif, starts nothing and charges nothing, so cash stays
		// at 4800.
		Assert.True(notif.gameObject.activeSelf);
		Assert.Empty(g.MarketingOnProggress);
		Assert.Equal(4800, c.Cash);

		// With the first staff member chosen, campaign 0 starts in region 0.
		Click(w.selectemployee.Find("Panel/Content/List").GetChild(0));
		w.godevelopmarketing();
		w.selectmarketing.gameObject.SetActive(true);
		pick.setselectedmarketing(0);
		pick.setselectedvariant(0);	// the campaign running in this region: not taken
		// Picking that campaign again in region 0 leaves Selectedvariant at -1, so
		// gotoselectemployee shows the warning and only one campaign runs.
		Assert.Equal(-1, pick.Selectedvariant);
		w.gotoselectemployee();
		Assert.True(w.selectmarketing.Find("Warning").gameObject.activeSelf);
		Assert.Single(g.MarketingOnProggress);
	}

	// ---- windows: each builds only the children its script finds ----

	const string Answer = "AnswerPanel~/Panel/Content/{Detail/FeatureName:Text|Detail/Text/Text:Text|TechChart:Image|UsabilityChart:Image|"
		+ "Stats/{Tech|Usability|Aesthetic}Slider{:Slider|/Previous Score:Text|/SliderAmmount:Text}}";

	/// <summary>The feature tree (UIFeature3) with its staff picker, open; its tree holds Landing Page and News Feed.</summary>
	static UIFeature3 Feature(Transform parent)
	{
		// Reusing the HUD's "Feature" placeholder means the HUD and the test drive the same
		// object.
		Transform t = Place(parent, "Feature");
		// Picker builds the SelectEmployee child before Win runs, so the window's selectemployee
		// field finds it.
		Picker(t);
		// Both tree nodes get FeatureNode3 on the node itself; the parts marked "~" start hidden,
		// so tests can watch Notif or NoFeature turn on.
		UIFeature3 w = Win<UIFeature3>(t,
			"detail=Detail treeparent=Tree answer=AnswerPanel/Panel selectemployee=SelectEmployee featuretool=Featuretool nofeature=NoFeature confirm=Confirm warn=Notif",
			"Tree/{generic/Landing Page|socialmedia/News Feed}{:Image,FeatureNode3|/{Feature Icon:Image|Selected|Proggress|Research|Score/Ammount:Text|Low|BG:Image}}",
			"Detail/Patent", "Detail/Content/FeatureDetail/{ImageBorder:Image|ImageBorder/Image:Image|Difficulty/DiffBG:Image|{ImageBorder/Score/Value|FeatureName|FeatureDesc|"
			+ "Hint/Value|Notif/Text|Button/Text|Difficulty/DiffBG/Value|Detail/{DevelopmentCost|RecommendedEmployee|MaintenanceCost|DevelopmentTime|Income}/Ammount}:Text}",
			Answer, "{Featuretool|NoFeature|Confirm|Confirm2|Notif}~");
		// Unity holds back Awake and OnEnable on an inactive object, so the script starts only
		// here, with its fields already set.
		w.gameObject.SetActive(true);
		return w;
	}

	/// <summary>The contract window (UIContractHUD) with its staff picker, open.</summary>
	static UIContractHUD Contract(Transform parent)
	{
		Transform t = Place(parent, "ContractWork");
		Picker(t);
		// The list has five rows, 0 to 4, matching the five offers a new game holds.
		UIContractHUD w = Win<UIContractHUD>(t,
			"listparent=Main/List detail=Main/Detail mainpanel=Main notifpanel=Notif employeepanel=SelectEmployee answerpanel=AnswerPanel/Panel",
			"Main/List/{0|1|2|3|4}/{SelectedBG|Content/{Name|Stats/{Reward|Difficulty|Estimated}Ammount}:Text}",
			"Main/Detail/{{Description|Recom|Properties/ContractProperties/{Name|Prop/{Reward|Score|Difficulty|Time}/Ammount}}:Text|Properties/Customer/{CustomerRating|BG/Image:Image}}",
			Answer, "{Notif|Confirm2}~");
		w.gameObject.SetActive(true);
		return w;
	}

	/// <summary>The research window (UIResearch2) with its staff picker, open.</summary>
	static UIResearch2 Research(Transform parent)
	{
		Transform t = Place(parent, "Research");
		Picker(t);
		// Node is the row template for research entries, holding Name, Desc and an ActButton.
		UIResearch2 w = Win<UIResearch2>(t, "researchlist2=List/View/Content researchnode=Node detail=Detail selectemployee=SelectEmployee Notif=Notif Confirm=Confirm",
			"List/View/Content", "Node/{{Name|Desc|Image/ActButton/Text}:Text|Image/ActButton:Button}", "{Detail|Notif|Confirm}~");
		w.gameObject.SetActive(true);
		return w;
	}

	/// <summary>The marketing window (UiMarketing2) with its campaign picker (UISelectMarketing) and staff picker
	/// (UIEmployeeResearchSelect), open.</summary>
	static UiMarketing2 Marketing(Transform parent)
	{
		Transform t = Place(parent, "Marketing");
		// MarketingPanel is built first so the campaign picker can be placed under it.
		Build(t, "MarketingPanel");
		// The campaign picker gets two campaign rows, 0 and 1, and two variant rows; its Warning
		// starts hidden.
		Win<UISelectMarketing>(Place(t.Find("MarketingPanel"), "SelectMarketing"), "marketinglist=List variantlist=Variants/List warning=Warning",
			"List/{0|1}/{SelectedBG:Image|Image:Image|Content/{Name|Name/DevCost|Cost|Desc}:Text}", "Variants:HorizontalLayoutGroup",
			"Variants/List/{0|1}/{SelectedBG|Name:Text|Desc:Text}", "Warning~");
		Win<UIEmployeeResearchSelect>(Place(t, "EmployeeList"), "employeeNode=Node buttonParent=Panel/Content/List", Staff);
		// The main script goes on last, so its fields find both pickers already built.
		UiMarketing2 w = Win<UiMarketing2>(t, "selectemployee=EmployeeList selectmarketing=MarketingPanel/SelectMarketing detailpanel1=Panel1 detailpanel2=Panel2",
			"{Panel1|Panel2}/Panel/{Title:Text|Content/DemographyContent/Content|Content/ActiveMarketing/Scroll/ScrollHelper/Content/{0|1}/"
			+ "{Image:Image|{MarketingName|Content/Variant|Content/Date|Score/Value|Proggress/Value}:Text|Proggress/Frame/Fill:Image}}");
		w.gameObject.SetActive(true);
		return w;
	}

	/// <summary>The children of the staff picker UIEmployeeResearchSelect.</summary>
	static readonly string[] Staff = { "Panel/Content/{{Available|Button/Text|Scope}:Text|Notif~|List}", "Node{:Button|/{{Name|Image/Text}:Text|Image (1)/Image:Image|SelectedBG|"
		+ "Emoticon/Emoticon:Image|BG:Image|{Tech|Usability|Aesthetic|Marketing|Motivation}/{Ammount:Text|BarBG/Bar:Image}}}" };

	/// <summary>The staff picker (UIEmployeeResearchSelect2) of a feature, contract or research window, closed.</summary>
	static void Picker(Transform window)
	{
		// _answer climbs with "../" from SelectEmployee to the window and looks for its
		// AnswerPanel; Notif and Warning start hidden.
		Win<UIEmployeeResearchSelect2>(Place(window, "SelectEmployee"),
			"node=Node parentnode=Panel/List detail=Panel/Detail _answer=../AnswerPanel _warning=Panel/Warning notif=Panel/Notif stats=Panel/Stats selectedcount=Panel/Count",
			"Panel/{{Detail/{FeatureProp/{FeatureName|FeatureDesc}|Parameter/{Employee|Time|Cost|Probability}/Value}|Stats/{Motivation|Technology|Usability|Aesthetic|Marketing}|Count}:Text|List|Notif~|Warning~}",
			"Node{:Button|/{Selected|Ava:Image|{Name|Motivation|Tech|Usability|Aesthetic|Marketing|Skills}:Text}}");
	}

	// ---- helpers ----

	/// <summary>A new game from a fixed seed: the founder's stats, the offers and the rolls come out the same each run.</summary>
	static Game NewGame()
	{
		// Reseeding before Scene.NewGame fixes every roll made while the game is set up.
		UnityEngine.Random.InitState(6);
		return Scene.NewGame();
	}

	/// <summary>
	/// activeInHierarchy is false while any parent is inactive, so a panel counts as shown only
	/// when it is really visible.
	/// </summary>
	static bool Shown(UIHUD hud, string result) => hud.Result.Find(result).gameObject.activeInHierarchy;

	/// <summary>
	/// Invoking onClick directly runs its listeners even when the button is not interactable.
	/// </summary>
	static void Click(Transform button) => button.GetComponent<Button>().onClick.Invoke();

	/// <summary>Frames until done holds, failing after 60 game days' worth.</summary>
	static void Until(Func<bool> done)
	{
		// done is checked before each frame, so no frames run when it already holds.
		for (int i = 0; !done(); i++)
		{
			Assert.True(i * Boot.FrameTime < 60 * GameProperties.Instance.daypersecond, "not reached");
			// The bound is checked before each frame, so a condition that never comes true fails
			// the test instead of looping forever.
			Scene.Frames();
		}
	}

	/// <summary>The object name under parent (the HUD's placeholder of that name, else a new one), inactive.</summary>
	static Transform Place(Transform parent, string name)
	{
		// With a null parent there is nothing to search, so a new object is made, and
		// SetParent(null, false) leaves it at the scene root.
		Transform t = parent != null ? parent.FindChild(name) : null;
		if (t == null)
		{
			t = new GameObject(name).transform;
			t.SetParent(parent, false);
		}
		// Even a found placeholder is deactivated, so no script added later starts before the
		// caller activates it.
		t.gameObject.SetActive(false);
		return t;
	}

	/// <summary>The window's script T on t, with its children (Build) and its inspector fields ("field=path", "../"
	/// climbing) set; t is left inactive.</summary>
	static T Win<T>(Transform t, string fields, params string[] specs) where T : Component
	{
		// Children are built before the script goes on, so the field paths below resolve.
		Build(t, specs);
		T w = t.gameObject.AddComponent<T>();
		// Fields are space-separated "field=path" pairs; for example, "_answer=../AnswerPanel" on
		// SelectEmployee climbs one parent to the window and finds its AnswerPanel there.
		foreach (string[] f in fields.Split(' ').Select(f => f.Split('=')))
		{
			Transform r = t;
			string p = f[1];
			for (; p.StartsWith("../"); p = p.Substring(3)) r = r.parent;
			// GetField also sees private fields; an unknown name makes GetField return null, so
			// SetValue throws, while a path that is not found sets the field to null.
			typeof(T).GetField(f[0], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(w, r.Find(p));
		}
		return w;
	}

	/// <summary>Scene.Add of each spec, written with alternatives: "A/{b|c/{d|e}}:Text" is A/b, A/c/d and A/c/e with a Text
	/// each; a part ending in "~" is left inactive.</summary>
	static void Build(Transform t, params string[] specs)
	{
		// Specs are unfolded into plain paths first, and Scene.Add gets each path with its "~"
		// marks removed.
		foreach (string s in specs.SelectMany(Expand))
		{
			Scene.Add(t, s.Replace("~", ""));
			// Only the path before ":" is split, so the component list never counts as a segment;
			// for "AnswerPanel~/Panel/Content/…", AnswerPanel is hidden after its children are
			// added.
			string[] part = s.Split(':')[0].Split('/');
			for (int i = 0; i < part.Length; i++)
				if (part[i].EndsWith("~")) t.Find(string.Join("/", part.Take(i + 1)).Replace("~", "")).gameObject.SetActive(false);
		}
	}

	static IEnumerable<string> Expand(string s)
	{
		// Only the first brace group is unfolded here; from marks where the current alternative
		// starts and depth tracks nesting.
		int open = s.IndexOf('{'), from = open + 1, depth = 0, i = open;
		if (open < 0) return new[] { s };
		List<string> alt = new List<string>();
		for (; ; i++)
		{
			// Only a "|" at depth 1 splits alternatives, so inner groups are copied whole for the
			// recursion; a missing "}" runs i past the end and throws.
			if (s[i] == '{') depth++;
			else if (s[i] == '|' && depth == 1) { alt.Add(s.Substring(from, i - from)); from = i + 1; }
			else if (s[i] == '}' && --depth == 0) { alt.Add(s.Substring(from, i - from)); break; }
		}
		// Each alternative is spliced between the prefix and the rest and unfolded again:
		// "A/{b|c/{d|e}}" yields A/b and A/c/{d|e}, which becomes A/c/d and A/c/e.
		return alt.SelectMany(a => Expand(s.Substring(0, open) + a + s.Substring(i + 1)));
	}
}
