/*
 * Tests a localized label, the objective tasks and the HUD list that shows them, and the tutorial
 * gate. They also cover the settings window's volumes, which the audio sources receive and which
 * are stored, and the HUD's music controls. Each test starts from a fresh title scene or new game,
 * so saved settings come only from the test's own actions.
 */
using System;
using System.Linq;
using SmartLocalization.Editor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests
{
	[Fact]
	public void A_localized_text_shows_the_language_text_of_its_key()
	{
		Scene.Title();
		// The test adds no Text itself; the assertion reads the one present on the object after a
		// frame.
		LocalizedText t = new GameObject("Label").AddComponent<LocalizedText>();
		t.localizedKey = "NewOfficeTweet";
		// One frame lets the component fill its text before the check.
		Scene.Frames();
		Assert.Equal("[companyname] moved to a new office!", t.GetComponent<Text>().text);
	}

	[Fact]
	public void Objective_tasks_change_the_game_s_objectives_and_the_HUD_list()
	{
		Game g = Scene.NewGame();
		UIHUD hud = Office.Hud();
		// The lambda captures the variable hud, not its value, so after hud is reassigned below it
		// reads the new HUD's list.
		Func<string, string> text = path => hud.transform.FindChild("Objective/" + path).GetComponent<Text>().text;
		// The third task repeats the first, and g.Objective keeps it only once.
		Scene.Run(new AddObjective { objective = "Hire a programmer" }, new AddObjective { objective = "Release a feature" }, new AddObjective { objective = "Hire a programmer" });
		Assert.Equal(new[] { "Hire a programmer", "Release a feature" }, g.Objective);
		Assert.Equal("Objective (1/2)", text("Content1/Title"));	// the list starts again at the first once shown
		Assert.Equal("Hire a programmer", text("Content1/Content/Text"));
		Assert.True(hud.transform.FindChild("Objective/BG1").gameObject.activeSelf);

		Scene.Run(new RemoveObjective { objective = "Release a feature" });
		hud = Office.Hud();	// a scene entered later lists the saved objectives
		Assert.Equal(new[] { "Hire a programmer" }, g.Objective);
		// With one objective left, the title drops its count and BG1 is hidden.
		Assert.Equal("Objective", text("Content1/Title"));
		Assert.Equal("Hire a programmer", text("Content1/Content/Text"));
		Assert.False(hud.transform.FindChild("Objective/BG1").gameObject.activeSelf);
		Scene.Run(new RemoveObjective { objective = "Hire a programmer" });
		Assert.Empty(g.Objective);
		Assert.False(hud.transform.FindChild("Objective").gameObject.activeSelf);
	}

	[Fact]
	public void StartTutorial_opens_the_tutorial_only_while_the_game_s_flag_allows_it()
	{
		Game g = Scene.NewGame();
		UIHUD hud = Office.Hud();
		UITutorial tut = Drive.Closed<UITutorial>(hud, "Tutorial", "Frame", "NewFeature", "NewContract");
		tut.newfeature = tut.transform.FindChild("NewFeature");
		tut.newcontract = tut.transform.FindChild("NewContract");

		// Only the requested tutorial's panel opens, and the game stays paused until the window
		// closes.
		Scene.Run(new StartTutorial { tutorial = tutorialtype.newcontract });
		Assert.True(tut.gameObject.activeSelf);
		Assert.True(tut.newcontract.gameObject.activeSelf);
		Assert.False(tut.newfeature.gameObject.activeSelf);
		Assert.True(GameManager.Instance.IsPaused);
		tut.gameObject.SetActive(false);
		Assert.False(GameManager.Instance.IsPaused);

		// Once the flag is set, StartTutorial leaves the window closed.
		hud.settutorial(true);
		Scene.Run(new StartTutorial { tutorial = tutorialtype.newfeature });
		Assert.True(g.Tutorial);
		Assert.False(tut.gameObject.activeSelf);
	}

	[Fact]
	public void Settings_reach_the_audio_sources_and_are_stored_and_the_music_controls_step_pause_resume_and_stop()
	{
		Scene.NewGame();
		UIHUD hud = Office.Hud();
		GameManager gm = GameManager.Instance;
		UISetting set = Drive.Closed<UISetting>(hud, "Setting", "Bgm/Slider:Slider", "Bgm/InputBlocker:Image", "Sfx/Slider:Slider", "Sfx/InputBlocker:Image");
		set.bgmslider = set.transform.FindChild("Bgm/Slider");
		set.sfxslider = set.transform.FindChild("Sfx/Slider");

		hud.openUI("Option");
		Assert.Equal(1f, set.bgmslider.GetComponent<Slider>().value);
		set.setbgm(0.3f);
		set.setsfx(0.6f);
		// Turning sound effects off mutes sfxSource, yet the stored Sfx level stays at 0.6, as the
		// load below shows.
		set.enabledisablesfx();
		set.applysetting();
		Assert.False(set.gameObject.activeSelf);
		Assert.Equal(0.3f, gm.bgmSource.volume);
		Assert.Equal(0f, gm.sfxSource.volume);
		hud.openUI("Option");
		set.setbgm(0.9f);
		// Closing without applySetting discards the slider's 0.9.
		set.gameObject.SetActive(false);	// closed without applying
		Assert.Equal(0.3f, gm.bgmSource.volume);

		string[] songs = gm.songs.Select(x => x.name).ToArray();
		Func<string> shown = () => hud.transform.FindChild("Music/SongsName").GetComponent<Text>().text;
		int i = Array.IndexOf(songs, gm.bgmSource.clip.name);
		hud.nextsongs(1);
		// The next song wraps around: from the last index, i + 1 modulo the count gives 0.
		string next = songs[(i + 1) % songs.Length];
		Assert.Equal(next, gm.bgmSource.clip.name);
		Assert.True(gm.bgmSource.isPlaying);
		hud.pausemusic();
		Scene.Frames(2);
		Assert.False(gm.bgmSource.isPlaying);
		Assert.Equal(next + " (Paused)", shown());
		hud.resumemusic();
		Assert.True(gm.bgmSource.isPlaying);
		hud.stopmusic();
		Scene.Frames(2);
		Assert.False(gm.bgmSource.isPlaying);
		Assert.Equal(next + " (Stopped)", shown());
		hud.resumemusic();
		Assert.True(gm.bgmSource.isPlaying);
		Assert.Equal(next + " ", shown());
		gm.bgmSource.Stop();	// the track ends: the next one plays and the HUD names it
		Scene.Frames(1);
		Assert.Equal(songs[(i + 2) % songs.Length] + " ", shown());

		// Reading the save back shows that applysetting stored the applied values, while the
		// unapplied 0.9 was dropped.
		SaveLoad.Load();
		Assert.Equal(0.3f, GameManager.GameSetting.Bgm);
		Assert.Equal(0.6f, GameManager.GameSetting.Sfx);
		Assert.False(GameManager.GameSetting.Sfxenable);
		Assert.True(GameManager.GameSetting.Bgmenable);
	}
}
