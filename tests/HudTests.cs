/*
 * Tests of the office HUD that Office.Hud builds: windows open only when unlocked, and opening one
 * pauses the game; closing them resumes it; and a month-end shows the payments in the cash and
 * date fields. Time moves through Host.Advance, Boot.RunDays and Scene.Frames.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HudTests
{
	[Fact]
	public void OpenUI_opens_an_unlocked_window_and_pauses_and_DeactiveAllWindow_closes_and_resumes()
	{
		Game g = Scene.NewGame();
		UIHUD hud = Office.Hud();
		GameManager gm = GameManager.Instance;
		Assert.True(hud.noActiveWindow());

		hud.openUI("HireEmployee");	// locked in a new game
		Assert.False(hud.isPageOpen(UIName.Hire));
		// After unlocking the hire screen, the same openUI call now opens the page.
		gm.unlockevent(UIName.Hire);
		hud.openUI("HireEmployee");
		Assert.True(hud.isPageOpen(UIName.Hire));
		hud.openUI("Menu");
		Assert.True(gm.IsPaused);
		Assert.False(hud.noActiveWindow());
		DateTime day = g.Date;
		// While the game is paused, advancing real time must leave the in-game date where it was.
		Host.Advance(GameProperties.Instance.daypersecond * 3);
		Assert.Equal(day, g.Date);

		hud.DeactiveAllWindow();
		Assert.False(hud.isPageOpen(UIName.Hire));
		Assert.True(hud.noActiveWindow());
		Assert.False(gm.IsPaused);

		// a right click closes the open windows too
		hud.openUI("Profile");
		Assert.True(hud.isPageOpen(UIName.CompanyProfile));
		Input.SetMouseButton(1, true);
		Input.SetMouseButton(1, false);
		Scene.Frames(1);
		Assert.True(hud.noActiveWindow());
	}

	[Fact]
	public void A_month_on_the_HUD_pays_the_costs_and_shows_the_new_cash_and_date()
	{
		Game g = Scene.NewGame();
		UIHUD hud = Office.Hud();
		Company c = g.CompanyProperties;
		c.Employees.Add(GameManager.Instance.generateEmployee2(0, new string[0]));
		// Setting this salary makes the month-end salary payment something other than zero.
		c.Employees[1].Salary = 300;
		double cash = c.Cash;
		// Runs to the first day of the next month. For example, on day 1 of a 31-day month this is
		// 31 - 1 + 1 = 31 days.
		Boot.RunDays(DateTime.DaysInMonth(g.Date.Year, g.Date.Month) - g.Date.Day + 1);
		// Expects cash to fall by the salaries plus the rent, compared to three decimal places to
		// absorb floating-point error.
		Assert.Equal(cash - GameManager.Instance.payEmployeeSalary() - c.getrentcost(), c.Cash, 3);

		Scene.Frames(20);	// the cash pop-up counts the shown cash over
		Func<string, string> shown = n => hud.transform.FindChild("Info/" + n + "/Ammount").GetComponent<Text>().text;
		Assert.Equal("$" + GameManager.Instance.shortenNumber(c.Cash), shown("Cash"));
		// Right after a month change, the date field reads week 1 of the new month.
		Assert.Equal("Y" + g.Date.Year + " M" + g.Date.Month + " W1", shown("Date"));
	}
}
