/*
 * Tests of the main game flow, run through the Scene, Host and Boot helpers: starting a game from
 * the title windows, loading a slot, saving, resetting, and the monthly autosave. Every test ends
 * by checking the active scene, the GameManager state, or the three slots held in
 * SaveLoad.savedGames. The Office and Fresh helpers hold the checks that several tests share. A
 * slot counts as fresh when its Date is the DateTime default and its company is still
 * "DefaultCompany", and several tests rely on that marker.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests
{
	/// <summary>
	/// Asserts that a load has finished: the named scene is active and GameManager is in the play
	/// state, not paused or on the title.
	/// </summary>
	static void Office(string scene)
	{
		Assert.Equal(scene, SceneManager.GetActiveScene().name);
		Assert.Equal(GameManager.gamestate.play, GameManager.Instance.state);
	}

	/// <summary>
	/// Passes only when there are exactly three slots and every slot still has the default date and
	/// default company name, which is how an unused slot is recognised.
	/// </summary>
	static void Fresh()
	{
		Assert.Equal(3, SaveLoad.savedGames.Count);
		Assert.All(SaveLoad.savedGames, s => Assert.True(s.Date == default(DateTime) && s.CompanyProperties.CompanyName == "DefaultCompany"));
	}

	[Fact]
	public void Newgame_puts_the_company_in_every_slot_and_loads_the_first_office()
	{
		Scene.Title();
		// Each string names a child path to build under the window, with the components to add
		// after the colon. The callback then points the window's form, notif and fade fields at
		// those children.
		UIPlay play = Scene.Window<UIPlay>("Play", null, p => { p.form = p.transform.Find("Form"); p.notif = p.transform.Find("Notif"); p.fade = p.transform.Find("Fade"); },
			"Form/Content/RightPanel/CompanyNameInput:InputField", "Form/Content/RightPanel/FounderNameInput:InputField",
			"Form/Content/RightPanel/CompanyDescriptionInput:InputField", "Notif", "Fade:Image,UIFade");
		Assert.True(play.form.gameObject.activeSelf);
		play.setfoundername("Grace Hopper");
		play.setcompanyname("Grace's Company");
		play.newgame();
		// Waits a little longer than the fade delay, so the fade has surely ended and the office
		// scene has loaded before the checks run.
		Host.Advance(GameProperties.Instance.fadedelay + 0.1f);

		Office("1stOffice");
		Assert.Equal(3, SaveLoad.savedGames.Count);
		// newgame writes the company into all three slots, not only the first one.
		Assert.All(SaveLoad.savedGames, g => Assert.Equal("Grace's Company", g.CompanyProperties.CompanyName));
		Assert.Equal("Grace Hopper", GameManager.GameInstance.PlayerName);
	}

	[Fact]
	public void The_logo_fades_in_while_the_game_is_paused()
	{
		Scene.Title();
		GameObject logo = new GameObject("Logo");
		SpriteRenderer sprite = logo.AddComponent<SpriteRenderer>();
		// logoanimation is given a tes2 transform to work with; a bare GameObject's transform is
		// enough for it.
		logo.AddComponent<logoanimation>().tes2 = new GameObject("Text").transform;
		// With timeScale at 0, the fade can only finish if it runs on unscaled time, so the alpha
		// check at the end proves that.
		Time.timeScale = 0;
		Host.Advance(2);
		Assert.Equal(1f, sprite.color.a);
	}

	[Fact]
	public void StartGame_starts_the_chosen_story_with_its_default_feature()
	{
		Scene.Title();
		// The list ends with four choice buttons, built by Range(1, 4) as ChoiceButton1 to
		// ChoiceButton4, each with an Image and a Name text.
		UIStorySelection s = Scene.Window<UIStorySelection>("StorySelection", null, new[] { "Panel/Description/Text:Text", "Panel/Description/Desc:Text",
			"Panel/Description/Gambar Startup:Image", "Panel/ContinueButton", "Panel/PageNumber:Text", "StartingPanel", "Confirm" }
			.Concat(Enumerable.Range(1, 4).SelectMany(i => new[] { "Panel/ChoiceButton" + i + ":Image", "Panel/ChoiceButton" + i + "/Name:Text" })).ToArray());
		Scene.Frames();
		// The test expects every story in DataStore to fit on a single page.
		Assert.Equal("1/ 1", s.transform.Find("Panel/PageNumber").GetComponent<UnityEngine.UI.Text>().text);
		// Buttons are numbered from 1 and stories from 0, so ChoiceButton2 shows the sprite of
		// StoryList[1].
		Assert.Same(DataStore.Instance.StoryList[1].Sprite, s.transform.Find("Panel/ChoiceButton2").GetComponent<UnityEngine.UI.Image>().sprite);
		s.SelectStory(1);
		s.Begin();
		// Begin opens the StartingPanel, where the names are entered before StartGame.
		Assert.True(s.transform.Find("StartingPanel").gameObject.activeSelf);
		s.SetPlayerName("Grace Hopper");
		s.SetCompanyName("Grace's Company");
		s.StartGame();

		Office("1stOffice");
		Game g = GameManager.GameInstance;
		// The running game is the very object in slot 1, not a copy of it.
		Assert.Same(g, SaveLoad.savedGames[1]);
		Assert.Same(DataStore.Instance.StoryList[1], g.CurrentStory);
		// The new company starts with exactly one available feature: the chosen story's default
		// feature.
		Assert.Equal(new[] { DataStore.Instance.StoryList[1].Defaultfeature }, g.CompanyProperties.AvailableFeatures);
		Assert.Equal("Grace's Company", g.CompanyProperties.CompanyName);
	}

	[Fact]
	public void Savegame_then_Load_gives_back_date_cash_and_employees()
	{
		// A fixed seed makes the generated employee, and so its name, the same on every run.
		UnityEngine.Random.InitState(6);
		Game g = Scene.NewGame();
		Company c = g.CompanyProperties;
		c.Employees.Add(GameManager.Instance.generateEmployee2(0, new string[0]));
		Boot.RunDays(3);
		// Adding a fractional amount checks that cash survives the save as a double, not only as a
		// whole number.
		GameManager.Instance.Addcash(1234.5);
		GameManager.Instance.savegame();

		// Clearing the list makes Load read the slots back from disk instead of keeping the ones
		// in memory.
		SaveLoad.savedGames = null;
		SaveLoad.Load();
		Company back = SaveLoad.savedGames[0].CompanyProperties;
		Assert.Equal(g.Date, SaveLoad.savedGames[0].Date);
		Assert.Equal(c.Cash, back.Cash);
		// Employee names are compared in order, so the save also keeps the order of the list.
		Assert.Equal(c.Employees.Select(e => e.Employeename), back.Employees.Select(e => e.Employeename));
	}

	[Fact]
	public void Resetsave_and_a_broken_save_file_leave_three_fresh_slots()
	{
		Scene.NewGame();
		Boot.RunDays(1);
		GameManager.Instance.savegame();
		GameManager.Instance.resetsave();
		GameManager.Instance.savegame();	// the run is over: nothing of it is written back
		SaveLoad.savedGames = null;
		SaveLoad.Load();
		Fresh();

		// Overwrites the save file with text that cannot be parsed; Load is expected to fall back
		// to three fresh slots rather than fail.
		File.WriteAllText(Application.persistentDataPath + "/savedGames143.gd", "broken");
		SaveLoad.Load();
		Fresh();
	}

	[Fact]
	public void Loadgame_moves_the_chosen_slot_to_the_front_and_opens_its_office()
	{
		Scene.Title();
		UIContinue cont = Scene.Window<UIContinue>("Continue", null, u => { u.notif = u.transform.Find("Notif"); u.form = u.transform.Find("Form"); u.fade = u.transform.Find("Fade"); u.inputblock = u.transform.Find("InputBlock"); },
			"Notif", "Form", "Fade:Image,UIFade", "InputBlock");
		Host.Advance(GameProperties.Instance.fadedelay + 0.1f);
		Assert.True(cont.notif.gameObject.activeSelf && cont.inputblock.gameObject.activeSelf);	// nothing saved: a notice, no load
		Assert.Equal("Title", SceneManager.GetActiveScene().name);

		// Takes a copy of the slots in their current order, because loadgame reorders the list
		// these checks compare against.
		Game[] slots = SaveLoad.savedGames.ToArray();
		// Gives the slots the years 2001, 2002 and 2003, so none of them has the default date that
		// marks an unused slot.
		for (int i = 0; i < 3; i++) slots[i].Date = new DateTime(2001 + i, 1, 1);
		// With companyID 1, the test expects the loaded game to open "2ndOffice" instead of the
		// first office.
		slots[2].CompanyProperties.companyID = 1;
		cont.loadgame(2);

		// The chosen slot moves to index 0 and the other two keep their order: [2, 0, 1].
		Assert.Equal(new[] { slots[2], slots[0], slots[1] }, SaveLoad.savedGames);
		Office("2ndOffice");
		Assert.Same(slots[2], GameManager.GameInstance);
	}

	[Fact]
	public void A_month_change_autosaves_by_rotating_the_slots()
	{
		Game g = Scene.NewGame();
		// Marks slot 1 so the rotation can be seen: after the month changes, this slot is expected
		// in index 2.
		SaveLoad.savedGames[1].CompanyProperties.CompanyName = "Older";
		// Adds a competitor, so CompetitorList[0] exists for the copy checks further down.
		Scene.Run(new AddCompetitorIndex { index = 0 });
		g.CompanyProperties.CompanyFeatures.Add(new FeatureResult(10001, null, null, 9, 9, 9, 9));
		// Stores response 2 for the raise event; the backup must carry the same value.
		GameManager.Instance.seteventresponse(2, eventname.raise);
		g.Userincrement = 30;
		g.Useroffset = 0.5f;
		g.MarketShareIncrement[0].regionincrement[1].demographyincrement[2] = 0.25f;
		// An in-progress feature with non-default points, which the backup must keep.
		g.FeatureOnProgress.Add(new FeatureProggress(10001, new System.Collections.Generic.List<string> { g.CompanyProperties.Employees[0].Employeename }, new float[] { 3, 3, 4 }, new ActivityProgress(g.Date, g.Date.AddDays(300)), null, null, FeatureToolCategory.GatheringRequirement, g.Date.AddDays(1800), 5, 5, 5));
		// A new game starts on 1 January of year 1, so running DaysInMonth(1, 1) = 31 days lands
		// on 1 February and triggers the month change.
		Boot.RunDays(DateTime.DaysInMonth(1, 1));

		Assert.Same(g, SaveLoad.savedGames[0]);
		Assert.Equal("Older", SaveLoad.savedGames[2].CompanyProperties.CompanyName);
		Assert.NotSame(g, SaveLoad.savedGames[1]);
		// After the rotation, slot 1 is a new copy dated 1 February, and the older slot 1 has
		// moved down to slot 2.
		Assert.Equal(new DateTime(1, 2, 1), SaveLoad.savedGames[1].Date);
		Assert.Equal("Ada's Company", SaveLoad.savedGames[1].CompanyProperties.CompanyName);
		// the backup holds what the game held, and keeps it while the game goes on
		Game back = SaveLoad.savedGames[1];
		Company c = g.CompanyProperties, bc = back.CompanyProperties;
		Assert.Equal(2, back.Eventresponse[eventname.raise]);
		Assert.True(back.FeatureOnProgress.Single().Featurepoint >= 5);
		Assert.Equal(new[] { g.Userincrement, g.Useroffset, g.MarketShareIncrement[0].regionincrement[1].demographyincrement[2] }, new[] { back.Userincrement, back.Useroffset, back.MarketShareIncrement[0].regionincrement[1].demographyincrement[2] });
		// Makes slot 1 the current game for one update, so the market share is computed for the
		// backup; slot 0 is then restored.
		SaveLoad.currentgame = 1;
		GameManager.Instance.updateMarketShare();	// as continuing the backup does
		SaveLoad.currentgame = 0;
		Assert.True(bc.getmarketshare(1, 2) > 0);
		Assert.Equal(c.getmarketshare(1, 2), bc.getmarketshare(1, 2));
		// Takes a snapshot of values read from the backup. The changes below touch only the live
		// game, so an unchanged snapshot shows the backup shares none of these objects with it.
		Func<float[]> held = () => new[] { back.BoostCompanyMarketShare, bc.Stats["tech"].Value, bc.StatsBoost["tech"], bc.Comfort.Value, back.CompetitorList[0].Stats["tech"].Value, back.Objective.Count, bc.FurnitureList.Count };
		float[] before = held();
		g.BoostCompanyMarketShare += 0.5f;
		GameManager.Instance.addobjective("Hire");
		c.Stats["tech"].Value += 5;
		c.StatsBoost["tech"] += 5;
		c.Comfort.Value += 5;
		c.addfurniture(DataStore.Instance.FurnitureList[0]);
		g.CompetitorList[0].Stats["tech"].Value += 5;
		Assert.Equal(before, held());
		// Reading from disk gives two copies of the company and then "Older", so the autosave was
		// also written to the file.
		SaveLoad.Load();
		Assert.Equal(new[] { "Ada's Company", "Ada's Company", "Older" }, SaveLoad.savedGames.Select(s => s.CompanyProperties.CompanyName));
	}
}
