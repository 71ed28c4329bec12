/*
 * Runs whole-game scenarios on a new game from Scene.NewGame: a rival's feature releases moving
 * market shares and the market-share window, the company profile with an investor and the monthly
 * user graph, game over after a run of debt, the end-of-demo summary, and the ranking window. Each
 * test builds a window's child objects by path, sets the window's fields to them, then drives days
 * with Boot.RunDays or seconds with Host.Advance and reads the Text components back.
 */
using System;
using System.IO;
using System.Linq;
using NodeCanvas.Framework;
using NodeCanvas.StateMachines;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CompanyTests
{
	[Fact]
	public void A_competitor_releases_on_its_dates_and_the_shares_and_their_window_follow()
	{
		Game g = Scene.NewGame();
		UIHUD hud = Office.Hud();
		string[] nodes = { "Player", "Rival0", "Rival1" };
		// Children are created in this order, so the list panel's children come out as Title,
		// Header, Player, Rival0, Rival1, Last; the row indexes read further down depend on it.
		UIMarketShare win = Drive.Closed<UIMarketShare>(hud, "MarketShare", new[] { "Panel/List/Title", "Panel/List/Header" }
			.Concat(nodes.SelectMany(n => new[] { "Panel/List/" + n + "/Content/BarBG/Bar:Image", "Panel/List/" + n + "/Content/Value:Text", "Panel/List/" + n + "/CompanyName:Text", "Panel/List/" + n + "/Selected" }))
			.Concat(new[] { "Panel/List/Last", "Panel/Detail/CompanyDetail/CompanyName:Text", "Panel/Detail/CompanyDetail/CompanyName/Score:Text", "Panel/Description:Text", "Panel/Features",
				"Node:Text", "Node/Tech:Text", "Node/Usability:Text", "Node/Aesthetic:Text", "Node/Score:Text" })
			.Concat(new[] { "Tech", "Usability", "Aesthetic" }.SelectMany(n => new[] { "Panel/Stats/" + n + "/Value:Text", "Panel/Stats/" + n + "/BarBG/Bar:Image" })).ToArray());
		Transform panel = win.transform.FindChild("Panel");
		win.parentpanel = panel.FindChild("List");
		win.detailpanel = panel.FindChild("Detail");
		win.descriptionpanel = panel.FindChild("Description");
		win.statpanel = panel.FindChild("Stats");
		win.featurelistparentpanel = panel.FindChild("Features");
		win.featurenode = win.transform.FindChild("Node");
		GameManager.Instance.unlockevent(UIName.MarketShare);
		// A fixed seed makes the rival's generated figures and its release day the same on every
		// run.
		UnityEngine.Random.InitState(7);
		Company me = g.CompanyProperties;
		me.CompanyFeatures.Add(new FeatureResult(10001, null, null, 9, 9, 9, 9));
		GameManager.Instance.UpdateCompanyStats();
		float mine = me.Marketshare;

		Scene.Run(new AddCompetitorIndex { index = 0, featureammount = 1 }, new AddCompetitorIndex { index = 9 });
		Competitor rival = Assert.Single(g.CompetitorList);
		Assert.Single(rival.CompanyFeatures);
		Assert.True(me.Marketshare < mine);
		float theirs = rival.Marketshare;
		mine = me.Marketshare;

		int released = 0;
		// The callback records the first day on which the rival has more than one feature, and it
		// stays 0 if that never happens within the 80 days.
		Boot.RunDays(80, d => { if (released == 0 && rival.CompanyFeatures.Count > 1) released = d; });
		Competitor data = DataStore.Instance.competitordata[0];
		// The lower bound is worked out from competitor entry 0's delay fields, and the upper
		// bound is the length of the run.
		Assert.InRange(released, 2 * 6 + data.Featuredelayrate - data.Featuredelayoffest, 80);
		Assert.NotEqual(theirs, rival.Marketshare);
		Assert.NotEqual(mine, me.Marketshare);
		// Each share must lie in 0..1 in every region and demography, and so must the two shares
		// added together.
		for (int r = 0; r < g.Country.Length; r++)
			for (int d = 0; d < g.Country[r].demography.Length; d++)
			{
				Assert.InRange(me.getmarketshare(r, d), 0, 1);
				Assert.InRange(rival.getmarketshare(r, d), 0, 1);
				Assert.InRange(me.getmarketshare(r, d) + rival.getmarketshare(r, d), 0, 1);
			}

		hud.openUI("MarketShare");
		float[] shown = GameManager.Instance.currentmarketshare;
		Func<int, string> text = i => win.parentpanel.GetChild(i).FindChild("Content").FindChild("Value").GetComponent<Text>().text;
		// Children 0 and 1 are the title and header, so child 2 is the player's row and child 3
		// the rival's; each shows its share floored to a whole percent, so 0.347 shows as "34%".
		Assert.Equal(Mathf.FloorToInt(shown[0] * 100) + "%", text(2));
		Assert.Equal(Mathf.FloorToInt(shown[1] * 100) + "%", text(3));
		Assert.Equal("Rival Labs", win.parentpanel.GetChild(3).FindChild("CompanyName").GetComponent<Text>().text);
		// Child 4 is the Rival1 row, which stays hidden while there is only one competitor.
		Assert.False(win.parentpanel.GetChild(4).gameObject.activeSelf);
		Assert.Equal("Ada's Company", win.detailpanel.FindChild("CompanyDetail").FindChild("CompanyName").GetComponent<Text>().text);
		win.setdetail(1);
		Assert.Equal("Rival Labs", win.detailpanel.FindChild("CompanyDetail").FindChild("CompanyName").GetComponent<Text>().text);
		// After setdetail(1) the feature list holds one child for each of the rival's features.
		Assert.Equal(rival.CompanyFeatures.Count, win.featurelistparentpanel.childCount);
	}

	[Fact]
	public void The_profile_shows_the_figures_an_investor_holds_its_share_and_the_graph_gets_a_point_a_month()
	{
		Game g = Scene.NewGame();
		UIHUD hud = Office.Hud();
		GameManager gm = GameManager.Instance;
		const string info = "Panel/Content/ProfilePanel/Info/Content/", fin = "Panel/Content/ProfilePanel/Finance/", stock = "Panel/Content/StockPanel/Content/";
		// Three rows, R0 to R2, each with a bar, a value, a name and an image, under the stock
		// panel's company list.
		string[] rows = Enumerable.Range(0, 3).SelectMany(i => new[] { stock + "CompanyListPanel/R" + i + "/Bar/BarBG/BarValue:Image",
			stock + "CompanyListPanel/R" + i + "/Bar/Value:Text", stock + "CompanyListPanel/R" + i + "/CompanyName:Text", stock + "CompanyListPanel/R" + i + "/Image" }).ToArray();
		UICompanyProfile profile = Drive.Closed<UICompanyProfile>(hud, "Company Profile", new[] { "Cash", "CompanyValue", "User", "NumberofEmployee", "MarketShare", "PlayerShare" }.Select(n => info + n + "/Ammount:Text")
			.Concat(new[] { "Income", "Maintenance", "Salary", "Rent", "Balance", "Share", "Company", "Marketing" }.Select(n => fin + n + "/Ammount:Text"))
			.Concat(new[] { "Tech", "Usability", "Aesthetic" }.SelectMany(n => new[] { "Panel/Content/ProfilePanel/CompanyAssestment/Content/" + n + "/Value:Text", "Panel/Content/ProfilePanel/CompanyAssestment/Content/" + n + "/BarBG/Bar:Image" }))
			.Concat(rows).Concat(new[] { stock + "DescriptionPanel/CompanyName:Text", stock + "DescriptionPanel/Description:Text" }).ToArray());
		Company c = g.CompanyProperties;
		c.Employees.Add(gm.generateEmployee2(0, new string[0]));
		c.Employees[1].Salary = 300;
		c.CompanyFeatures.Add(new FeatureResult(10001, null, null, 8, 8, 8, 8));
		gm.UpdateCompanyStats();
		Boot.RunDays(1);

		UnityEngine.Random.InitState(5);
		double cash = c.Cash, value = c.CompanyValue;
		hud.addinvestor();
		investorshare inv = Assert.Single(c.Companyinvestor);
		Assert.InRange(inv.share, 10, 80);
		// The investor's money goes to cash at once, in proportion to its share: with a company
		// value of 10000 and a share of 20, cash rises by 2000.
		Assert.Equal(cash + value * inv.share / 100, c.Cash, 3);

		float[] before = g.Usergraph.Select(x => x.graphvalue).ToArray();
		// Runs to the last day of the month, so the next single day starts a new one: on the 10th
		// of a 31-day month this runs 21 days and reaches the 31st.
		Boot.RunDays(DateTime.DaysInMonth(g.Date.Year, g.Date.Month) - g.Date.Day);
		cash = c.Cash;
		Boot.RunDays(1);	// a new month: the graph's point, and the profit less the investor's share
		// The graph keeps its length: the oldest point drops off and the rounded user count is
		// appended.
		Assert.Equal(before.Skip(1).Append(Mathf.RoundToInt(gm.usertemp)), g.Usergraph.Select(x => x.graphvalue));
		double profit = gm.getcompanyincome() - c.CompanyFeatures.Sum(x => x.actualmaintenance) * 4 * gm.usertemp - gm.payEmployeeSalary() - c.getrentcost();
		// Only the part of the month's profit not held by the investor reaches cash; with a profit
		// of 1000 and a share of 20, cash rises by 800.
		Assert.Equal(cash + profit * (100 - inv.share) / 100, c.Cash, 1);

		c.Companymarketing.Add(new MarketingResult(1));	// Online Ads, $50 a day
		// The expected balance takes 30 days of the new marketing cost off the month's profit.
		double balance = profit - 50 * 30;
		hud.openUI("Profile");
		Func<string, string> text = path => profile.transform.FindChild(path).GetComponent<Text>().text;
		Assert.Equal("$" + gm.shortenNumber(gm.cashtemp), text(info + "Cash/Ammount"));
		Assert.Equal("$" + gm.shortenNumber(gm.valuetemp), text(info + "CompanyValue/Ammount"));
		Assert.Equal(gm.shortenNumber(gm.usertemp), text(info + "User/Ammount"));
		Assert.Equal(gm.shortenNumber(gm.getcompanyincome()) + " $", text(fin + "Income/Ammount"));
		Assert.Equal(gm.shortenNumber(gm.payEmployeeSalary()) + " $", text(fin + "Salary/Ammount"));
		Assert.Equal(gm.shortenNumber(c.getrentcost()) + " $", text(fin + "Rent/Ammount"));
		Assert.Equal(gm.shortenNumber(balance) + " $", text(fin + "Balance/Ammount"));
		Assert.Equal(gm.shortenNumber(balance * (100 - inv.share) / 100) + " $", text(fin + "Company/Ammount"));
		Assert.Equal(Mathf.RoundToInt(100 - inv.share) + "%", text(info + "PlayerShare/Ammount"));
		// R1 holds the investor's row, and R2 is checked next to be hidden because there is only
		// one investor.
		Assert.Equal(Mathf.RoundToInt(inv.share) + "%", text(stock + "CompanyListPanel/R1/Bar/Value"));
		Assert.False(profile.transform.FindChild(stock + "CompanyListPanel/R2").gameObject.activeSelf);
		profile.setselected(1);
		Assert.Equal(DataStore.Instance.investordata[inv.investorindex].Name, text(stock + "DescriptionPanel/CompanyName"));
	}

	[Fact]
	public void Debt_for_gameoverdelay_days_ends_the_game_shows_the_figures_and_resets_the_saves()
	{
		Game g = Scene.NewGame();
		UIHUD hud = Office.Hud();
		GameManager gm = GameManager.Instance;
		UiGameOver over = Drive.Closed<UiGameOver>(hud, "GameOver", "Black", "Over1/Properties/User:Text", "Over1/Properties/Value:Text",
			"Over1/Properties/Share:Text", "Over1/Properties/Date:Text", "Over1/Employee", "Over2", "Over3");
		over.gameObject.AddComponent<Animator>();
		over.blackscreen = over.transform.FindChild("Black");
		over.gameover1 = over.transform.FindChild("Over1");
		over.gameover2 = over.transform.FindChild("Over2");
		over.gameover3 = over.transform.FindChild("Over3");
		Func<string> countdown = () => hud.transform.FindChild("Log2/Panel/Text").GetComponent<Text>().text;
		int delay = GameProperties.Instance.gameoverdelay;

		// Leaves cash at exactly -100, whatever it was before, so the debt count starts.
		gm.Addcash(-g.CompanyProperties.Cash - 100);
		Boot.RunDays(10);
		Assert.Equal("You Have " + (delay - 10) + " Days to pay your debt", countdown());
		gm.Addcash(1000);	// paid back: the count starts again
		Boot.RunDays(1);
		gm.Addcash(-1000);
		// With the count restarted by the repayment, delay - 1 more days of debt leave one day to
		// go; had the first 10 days still counted, the game would already be over.
		Boot.RunDays(delay - 1);
		Assert.False(g.Gameover);
		Assert.Equal("You Have 1 Days to pay your debt", countdown());
		Boot.RunDays(1);
		Assert.True(g.Gameover);
		Assert.True(over.gameObject.activeSelf);
		DateTime day = g.Date;
		// Once the game is over, seconds of frames no longer move the date.
		Host.Advance(GameProperties.Instance.daypersecond * 3);
		Assert.Equal(day, g.Date);

		string value = "Companye Value : $" + gm.shortenNumber(gm.valuetemp), users = "Number Of Active User : " + gm.shortenNumber(gm.usertemp);
		over.set0();	// the event of the "Init" animation
		// Gives the game-over sequence just over five seconds of frames, after which the first
		// panel must show the value and user figures.
		Host.Advance(5.1f);
		Assert.True(over.gameover1.gameObject.activeSelf);
		Assert.Equal(value, over.gameover1.FindChild("Properties/Value").GetComponent<Text>().text);
		Assert.Equal(users, over.gameover1.FindChild("Properties/User").GetComponent<Text>().text);
		// Reloading the saves shows that every slot was reset to the default company name.
		SaveLoad.Load();
		Assert.All(SaveLoad.savedGames, s => Assert.Equal("DefaultCompany", s.CompanyProperties.CompanyName));
	}

	[Fact]
	public void The_end_of_demo_shows_the_totals_stops_the_game_and_resets_the_saves()
	{
		Game g = Scene.NewGame();
		Company c = g.CompanyProperties;
		c.CompanyFeatures.Add(new FeatureResult(10001, null, null, 9, 8, 8, 8.5f));
		c.CompanyFeatures.Add(new FeatureResult(10002, null, null, 4, 4, 4, 4.2f));
		g.Vacationcount = 3;
		g.Trainingcount = 2;
		GameManager.Instance.UpdateCompanyStats();
		Boot.RunDays(1);
		// The share here is rounded up, unlike the market-share window's test, which rounds it
		// down.
		string share = Mathf.CeilToInt(GameManager.Instance.currentmarketshare[0] * 100) + "%", value = GameManager.Instance.shortenNumber(GameManager.Instance.valuetemp);

		GameObject canvas = new GameObject("Canvas");
		canvas.SetActive(false);
		string[] rows = Enumerable.Range(0, 9).SelectMany(i => new[] { "Info/R" + i + ":Text", "Info/R" + i + "/V:Text" }).ToArray();
		UIEndDemo end = Scene.Window<UIEndDemo>("EndDemo", canvas.transform, rows.Concat(new[] { "Info2/L:Text", "Info2/V:Text", "Title" }).ToArray());
		end.info = end.transform.FindChild("Info");
		end.info2 = end.transform.FindChild("Info2");
		end.title = end.transform.FindChild("Title");
		end.info.GetChild(0).GetComponent<Text>().text = "Features";
		end.info2.GetChild(0).GetComponent<Text>().text = "Company Value";
		canvas.SetActive(true);

		DateTime day = g.Date;
		// The save file is deleted first so the next assertion can show that savegame writes
		// nothing at this point.
		File.Delete(Path.Combine(Application.persistentDataPath, "savedGames143.gd"));
		GameManager.Instance.savegame();
		Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "savedGames143.gd")));
		Host.Advance(40);
		Assert.Equal(day, g.Date);
		// Expected rows: the feature count 2, the two features' last scores 8.5 and 4.2, three
		// zeros, the vacation count 3, the training count 2, then the share.
		Assert.Equal(new[] { "2", "8.5", "4.2", "0", "0", "0", "3", "2", share }, Enumerable.Range(0, 9).Select(i => end.info.GetChild(i).GetChild(0).GetComponent<Text>().text));
		Assert.Equal("Features", end.info.GetChild(0).GetComponent<Text>().text);
		Assert.Equal(value, end.info2.GetChild(1).GetComponent<Text>().text);
		Assert.True(end.title.gameObject.activeSelf);
		SaveLoad.Load();
		Assert.All(SaveLoad.savedGames, s => Assert.Equal("DefaultCompany", s.CompanyProperties.CompanyName));
	}

	[Fact]
	public void The_hottest_list_ranks_the_company_among_the_generated_ones()
	{
		Scene.NewGame();
		// A fixed seed keeps the generated company list and its values the same on every run.
		UnityEngine.Random.InitState(3);
		string[] rows = Enumerable.Range(0, 5).SelectMany(i => new[] { "Panel/Content/R" + i + "/Norm/Image/Text:Text", "Panel/Content/R" + i + "/Selected/Image/Text:Text" }).ToArray();
		UIHottesEvent hot = Scene.Window<UIHottesEvent>("Hottest", null, rows);
		hot.content = hot.transform.FindChild("Panel").FindChild("Content");
		Func<int, string> row = i => hot.content.GetChild(i).FindChild("Norm").FindChild("Image").FindChild("Text").GetComponent<Text>().text;
		Func<int> selected = () => Enumerable.Range(0, 5).Where(i => hot.content.GetChild(i).FindChild("Selected").gameObject.activeSelf).DefaultIfEmpty(-1).Single();

		hot.testevent(-1);	// a new company is worth less than the ten generated
		// Only the rank prefix before the first '.' is compared, since the names and values after
		// it come from generated data.
		Assert.Equal(new[] { "6.", "7.", "8.", "9.", "10." }, Enumerable.Range(0, 5).Select(i => row(i).Split('.')[0] + "."));
		// The tenth row must start with one of the stored company names followed by a space.
		Assert.Contains(DataStore.Instance.bestcompanylist, n => row(4).StartsWith("10." + n + " "));
		Assert.Equal(-1, selected());
		// Ranked fifth, the company sits in the fourth row of a window that runs from rank 2 to
		// rank 6.
		hot.testevent(4);	// placed fifth
		Assert.Equal(3, selected());
		Assert.StartsWith("5.Ada's Company ", row(3));
		Assert.StartsWith("2.", row(0));
		Assert.StartsWith("6.", row(4));

		// The window is hidden while the cash is added and a day runs, then shown again, so it is
		// refreshed through activation before testevent is called.
		hot.gameObject.SetActive(false);
		GameManager.Instance.Addcash(1e9);
		Boot.RunDays(1);
		hot.gameObject.SetActive(true);
		hot.testevent(-1);
		Assert.Equal(0, selected());
		// With a billion added, the company ranks first, and its row ends with the current company
		// value.
		Assert.Equal("1.Ada's Company " + GameManager.Instance.valuetemp, row(0));
	}
}

// Helpers of CompanyTests and SettingsTests.
static class Drive
{
	/// <summary>A window UIHUD found (a placeholder under the HUD's parent), given the children it finds and its
	/// component, left closed for the game to open once the test has set its inspector fields.</summary>
	public static T Closed<T>(UIHUD hud, string name, params string[] children) where T : Component
	{
		// The placeholder is found among the HUD's siblings under the same parent, by the window's
		// name.
		Transform w = hud.transform.parent.FindChild(name);
		// Deactivating before the children and the component are added means the component is
		// first enabled by the game opening the window, not by this helper.
		w.gameObject.SetActive(false);
		// Callers give paths, some ending in ':Text' or ':Image', and later read that component
		// back from the same path without the suffix.
		Scene.Add(w, children);
		return w.gameObject.AddComponent<T>();
	}
}
