/*
 * Checks the game clock as frames run: a day passes for each daypersecond seconds given to
 * Host.Advance, a paused game moves no date, and running on to the first of the next month takes
 * exactly the salaries plus the rent from cash.
 */
using System;
using UnityEngine;
using Xunit;

public class ClockTests
{
	[Fact]
	public void A_day_passes_per_daypersecond_and_a_month_pays_the_salaries()
	{
		Game g = Scene.NewGame();
		Company c = g.CompanyProperties;
		c.Employees.Add(GameManager.Instance.generateEmployee2(0, new string[0]));
		c.Employees[1].Salary = 300;
		DateTime start = g.Date;
		Host.Advance(GameProperties.Instance.daypersecond * 3 + 0.01f);
		Assert.Equal(3, (g.Date - start).Days);

		double cash = c.Cash;
		// Days left in the month counting today, so the run ends on the 1st: on the 28th of a
		// 30-day month, 30 - 28 + 1 = 3 days reach the 29th, the 30th and the 1st.
		int days = DateTime.DaysInMonth(g.Date.Year, g.Date.Month) - g.Date.Day + 1;
		Boot.RunDays(days);
		Assert.Equal(cash - GameManager.Instance.payEmployeeSalary() - c.getrentcost(), c.Cash, 3);
	}

	[Fact]
	public void No_day_passes_while_paused()
	{
		Game g = Scene.NewGame();
		DateTime start = g.Date;
		GameManager.Instance.PauseGame();
		Host.Advance(GameProperties.Instance.daypersecond * 5);
		Assert.Equal(start, g.Date);
		GameManager.Instance.ResumeGame();
		Host.Advance(GameProperties.Instance.daypersecond * 2 + 0.01f);
		Assert.Equal(2, (g.Date - start).Days);
	}
}
