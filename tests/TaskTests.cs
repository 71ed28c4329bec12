/*
 * Runs the game's NodeCanvas tasks against a fresh game and checks the state they leave. Scene.Run
 * executes a group of action tasks and returns the FSMOwner, whose blackboard carries values
 * between tasks; Holds places one condition on a single transition and reports whether one frame
 * takes it. Tasks look up their event by eventname, so each test first stores the event's values
 * with gm.addevent, numbered from 1 in task fields such as employeeindex, and Param adds the
 * unlock entry some events need. Boot.RunDays and Host.Advance move game days and real seconds for
 * the waiting tasks.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using NodeCanvas.Framework;
using NodeCanvas.StateMachines;
using ParadoxNotion;
using UnityEngine;
using Xunit;

// The game's event tasks, a group a test, run as NodeCanvas runs a graph: an FSM built in code on an FSMOwner.
public class TaskTests
{
	// What a transition guarded by the condition answers.
	static bool Holds(ConditionTask c)
	{
		// The condition guards the only transition out of the start state, so after one frame the
		// current state tells whether it held.
		FSM fsm = new FSM();
		fsm.AddState("Wait");
		fsm.AddState("Go");
		fsm.AddTransition("Wait", "Go", c);
		FSMOwner o = Scene.Owner(fsm);
		Scene.Frames(1);
		bool go = o.currentStateName == "Go";
		// Stopped so the graph does not keep running in the frames of later checks.
		o.StopBehaviour();
		return go;
	}

	// An entry of the office's EventList as the inspector holds it (eventnode has no constructor of its own).
	static void Param(eventname ev, unlocktrigger t, int value)
	{
		// GetUninitializedObject runs no constructor and no field initialisers, so every field not
		// set below stays null or zero.
		eventnode n = (eventnode)RuntimeHelpers.GetUninitializedObject(typeof(eventnode));
		n.name = ev;
		n.eventfsm = new GameObject("EventFsm").AddComponent<FSMOwner>();
		n.par = new[] { new unlocktriggerparameter { triggertype = t, parameter = value } };
		EventList l = GameManager.Instance.eventlist;
		// Append with ToArray builds a new array, keeping the entries already in the list and
		// adding this one last.
		l.conditionalelist = l.conditionalelist.Append(n).ToArray();
	}

	[Fact]
	public void Cash_and_stat_tasks_change_cash_boosts_staff_features_and_work()
	{
		Game g = Scene.NewGame();
		GameManager gm = GameManager.Instance;
		Company c = g.CompanyProperties;
		c.CompanyFeatures.Add(new FeatureResult(10001, null, null, 8, 8, 8, 8));
		gm.usertemp = 1000;	// income: 0.05 * 8 / 10 a user, times 4 * 1000 = 160
		g.Date = g.Date.AddDays(90);	// the CEO joined 90 days ago, outside the 2-month window
		Employee e = gm.generateEmployee2(3, null);
		gm.AddEmployee(e);
		// Every employee, the CEO included, starts at 40 motivation so the percentage tasks give
		// exact numbers.
		foreach (Employee x in c.Employees) x.Motivation.Value = 40;
		e.Salary = 500;
		Param(eventname.raise, unlocktrigger.EmployeeMinimumMonth, 2);
		// The raise event's first value is the employee's name, which employeeindex = 1 reads.
		gm.addevent(new eventtemp(eventname.raise, e.Employeename));
		gm.addevent(new eventtemp(eventname.investorask, "2", "0"));	// a request event of investor 0
		gm.seteventresponse(0, eventname.investorask);	// the player says "Yes"
		g.MarketingOnProggress.Add(new MarketingProggress(0));
		ActivityProgress work = g.MarketingOnProggress[0].Activity;
		// ExtendProggressEvent lengthens the running work by half its length past its current end;
		// a 10-day task would end 5 days later.
		DateTime end = work.End.AddDays((work.End - work.Begin).TotalDays / 2);
		double cash = c.Cash, value = c.CompanyValue;

		// Tasks run in order, each on the state the last one left: cash moves by -300, then by 10
		// % of the income of 160, so +16; motivation 40 rises 10 % to 44 for all, then the raised
		// employee gains 100 % to 88; salary 500 becomes 525, then 577.5, kept as 577; feature
		// score 8 falls by 50 % to 4.
		FSMOwner o = Scene.Run(new AddCash { cash = -300 }, new AddCashEvent { cashpecentage = 10 },
			new AddCompanyStat { Tech = 1, Usability = 2, Aesthetic = 3, Marketing = 4 },
			new AddMotivation { motivationprecentage = 10 },
			new RaiseEmployeeSalaryEvent { currentevent = eventname.raise, salarymodifier = 5 },
			new IncreaseSalary { EventName = eventname.raise, employeeindex = 1, percentage = 10 },
			new IncreaseEmployeeMotivation { EventName = eventname.raise, employeeindex = 1, percentage = 100 },
			new DecreaseFeatureScore { featureID = 10001, percentage = 50 },
			new ExtendProggressEvent { percentage = 50 },
			new SetEventType { EventName = eventname.investorask, eventindex = 1, investorindex = 2 },
			new SetVar { state = eventstate.choice }, new applyeffect { state = eventstate.init },
			new applyeffect { state = eventstate.choice }, new SetVar { state = eventstate.response },
			new applyeffect { state = eventstate.response });

		Assert.Equal(cash - 300 + 16 + value * 2 / 100, c.Cash, 3);	// the response's effect: 2 % of the company value
		Assert.Equal(new[] { 1f, 2, 3, 4 }, new[] { "tech", "usability", "aesthetic", "marketing" }.Select(k => c.StatsBoost[k]));
		Assert.Equal(44, c.Employees[0].Motivation.Value, 3);
		Assert.Equal(88, e.Motivation.Value, 3);
		Assert.Equal(577, e.Salary);	// 500 raised by 5 %, then by 10 %
		Assert.Equal(4, c.CompanyFeatures[0].score);
		Assert.Equal(end, work.End);
		Assert.Equal(new[] { 2, 2, 1 }, new[] { "Type", "choicecount", "responsecount" }.Select(o.blackboard.GetValue<int>));
		Assert.Equal(0.05f, g.BoostCompanyMarketShare, 4);	// the choice's popularity effect

		eventchoice yes = DataStore.Instance.investordata[0].requestevent[0].choice[0];
		yes.action.effect = yes.response[0].effect = null;	// a choice and a response that change nothing
		cash = c.Cash;
		// Re-running the investor event with its effects cleared leaves cash exactly where it was.
		Scene.Run(new SetEventType { EventName = eventname.investorask, eventindex = 1, investorindex = 2 }, new SetVar { state = eventstate.choice },
			new applyeffect { state = eventstate.choice }, new SetVar { state = eventstate.response }, new applyeffect { state = eventstate.response });
		Assert.Equal(cash, c.Cash);
	}

	[Fact]
	public void Staff_tasks_hire_recruit_send_on_vacation_and_remove()
	{
		Game g = Scene.NewGame();
		GameManager gm = GameManager.Instance;
		Company c = g.CompanyProperties;
		// A second employee, named by the resign event and removed at the end.
		Employee carol = gm.generateEmployee2(3, null);
		gm.AddEmployee(carol);
		gm.addevent(new eventtemp(eventname.vacation, "Bob", "0"));	// Bob takes a "Day Off"
		gm.addevent(new eventtemp(eventname.resign, carol.Employeename));
		double cash = c.Cash;

		// AddEmployee hires a named employee; SendVacationEvent reads that name from value 1 and
		// the vacation index from value 2, '0' being the first vacation; GenerateEmployeeEvent
		// stores a candidate as 'generate' on the blackboard for the message and AcceptEmployee;
		// RemoveEmployeeEvent takes the name in value 1 of the resign event.
		FSMOwner o = Scene.Run(new AddEmployee { Name = "Bob", Salary = 400, Tech = 5, Usability = 6, Aesthetic = 7, Marketing = 8, sprit = Sprite.Blank("Bob") },
			new SendVacationEvent { EventName = eventname.vacation, employeeindex = 1, vacationindex = 2 },
			new ExtendVacationEvent { EventName = eventname.vacation, employeeindex = 1, percentage = 50 },
			new GenerateEmployeeEvent(),
			new Employeerecruitmentmessage { Message = new[] { "[employee] wants to join." }, ev = eventname.applicant },
			new AcceptEmployee(),
			new RemoveEmployeeEvent { EventName = eventname.resign, varindex = 1 });

		Employee bob = gm.getemployeebyname("Bob"), gen = o.blackboard.GetValue<Employee>("generate");
		Assert.Equal(new[] { 5f, 6, 7, 8 }, new[] { "tech", "usability", "aesthetic", "marketing" }.Select(k => bob.Stats[k].Value));
		Assert.Equal(400, bob.Salary);
		Assert.Equal("On Vacation", bob.Activity);
		Assert.False(bob.Available);
		// The behaviour record GameManager keeps for the employee is switched to vacation as well.
		Assert.Equal(stats.vacation, gm.getemployeebehavior(bob).Status);
		VacationProggress v = Assert.Single(g.VacationOnProgress);
		Assert.Equal(3, (v.Activity.End - v.Activity.Begin).TotalDays);	// 2 days, extended by half
		messageboxnode m = GameProggress.Instance.messageboxlist.Last();
		// [employee] in the message is replaced with the candidate's name, and the message box
		// carries the candidate itself.
		Assert.Equal(gen.Employeename + " wants to join.", m.content);
		Assert.Same(gen, m.candidate);
		Assert.Contains(gen, c.Employees);
		Assert.DoesNotContain(carol, c.Employees);
		Assert.Equal(cash - 200 + gen.Salary / 10, c.Cash, 3);
	}

	[Fact]
	public void Market_tasks_add_competitors_move_shares_and_users_and_refresh_offers()
	{
		Game g = Scene.NewGame();
		GameManager gm = GameManager.Instance;
		Company c = g.CompanyProperties;
		c.CompanyFeatures.Add(new FeatureResult(10001, null, null, 8, 8, 8, 8));	// brings 100 users
		// A furniture item for RemoveFurnitureEvent to take out.
		gm.AddFurniture(DataStore.Instance.FurnitureList[0]);
		Param(eventname.broken, unlocktrigger.FurnitureMinimumMonth, 1);
		// Value 3 of the magazine event is the site name the [site] tag is given below.
		gm.addevent(new eventtemp(eventname.magazine, "t", "bad", "Daily Byte"));
		// SetMarketShare takes a percentage: 30 is read back as 0.30 in entry 0 once seven days
		// have passed.
		Scene.Run(new BoostMarketShare { Percentage = 5 }, new AddMarketShare { Marketshare = 8 }, new SetMarketShare { NewShare = 30 });
		Boot.RunDays(7);	// the added share eases in over the days
		Assert.Equal(0.30f, gm.currentmarketshare[0], 3);
		// Emptied so the five offers checked below all come from RefreshContract.
		g.Availablecontract.Clear();
		float boost = g.BoostCompanyMarketShare, users = gm.ActualUser;

		// Traced against the saved values: BoostNumberOfUserByPercentage 10 adds a tenth of the
		// users to BoostUser; the bad tech review takes 0.03 off the share boost and the second
		// BoostMarketShare adds 0.2; AddCompetitor adds a named rival with two features and
		// AddCompetitorIndex 0 one from index 0 with one, while index 9 adds nothing, so the list
		// holds two.
		Scene.Run(new BoostNumberOfUserByPercentage { Percentage = 10 },
			new MagazineDialog { EventName = eventname.magazine, marketingincrement = 3, TechBad = new[] { "[site] calls it slow." },
				replace = new[] { new textreplace { texttag = "[site]", replacevar = 3 } } },
			new BoostMarketShare { Percentage = 20 },
			new AddCompetitor { CompanyName = "Huba", featureammount = 2 },
			new AddCompetitorIndex { index = 0, featureammount = 1 }, new AddCompetitorIndex { index = 9 },
			new AddAvailableResearch { ResearchName = "Encryption" }, new RefreshContract(), new RemoveFurnitureEvent());

		Assert.Equal(boost - 0.03f + 0.2f, g.BoostCompanyMarketShare, 4);
		Assert.Equal("Daily Byte calls it slow.", GameProggress.Instance.messageboxlist.Last().content);
		Assert.Equal(users / 10, g.BoostUser, 3);
		Assert.Equal(new[] { "Huba:2", "Rival Labs:1" }, g.CompetitorList.Select(x => x.CompanyName + ":" + x.CompanyFeatures.Count));
		Assert.Contains(c.AvailableResearch, r => r.Name == "Encryption");
		Assert.Equal(Enumerable.Repeat("Bakery Website", 5), g.Availablecontract.Select(x => x.ContractName));	// the first list: the easiest
		Assert.Empty(c.FurnitureList);
		Boot.RunDays(7);	// the bad review's drop comes in over the days, in full
		// Once these days pass every queued demography increment has been applied, so each stands
		// at zero.
		Assert.All(g.MarketShareIncrement.SelectMany(x => x.regionincrement).SelectMany(r => r.demographyincrement), f => Assert.Equal(0, f));
	}

	[Fact]
	public void Wait_tasks_set_the_dates_their_conditions_wait_for()
	{
		Game g = Scene.NewGame();
		DateTime day0 = g.Date;
		FSM fsm = new FSM();
		fsm.AddState("Quick", new QuickWait { daytowait = 3 });
		fsm.AddState("Event", new EventWaitInDays { EventName = eventname.hacked, daytowait = 0, weektowait = 1 });
		fsm.AddState("Days", new WaitInDays { daytowait = 1, weektowait = 1 });	// a week is 7 days
		fsm.AddState("Seconds", new WaitInSecond { timeToWait = 2 });
		fsm.AddState("Done", new EventDone { ev = eventname.hacked });
		fsm.AddTransition("Quick", "Event", new WaitingDone());
		fsm.AddTransition("Event", "Days", new WaitingEventDone { EventName = eventname.hacked });
		fsm.AddTransition("Days", "Seconds", new WaitingDone());
		// A transition with no condition is taken as soon as the state's own tasks have finished.
		fsm.AddTransition("Seconds", "Done", null);
		FSMOwner o = Scene.Owner(fsm);
		// Each step runs n game days then one frame, so the transitions are checked on the new
		// date before the state name is read.
		Func<int, string> after = n => { Boot.RunDays(n); Scene.Frames(1); return o.currentStateName; };

		// QuickWait ends on day 3: still waiting after 2 days, moved on after 3. EventWaitInDays
		// then sets the hacked event 1 week after day 3, day 10; WaitInDays waits 1 week and 1 day
		// from day 10, to day 18.
		Assert.Equal(day0.AddDays(3), g.EventDate);
		Assert.Equal(new[] { "Quick", "Event" }, new[] { after(2), after(1) });
		Assert.Equal(day0.AddDays(10), GameManager.Instance.geteventdate(eventname.hacked));
		Assert.Equal(new[] { "Event", "Days" }, new[] { after(6), after(1) });
		Assert.Equal(day0.AddDays(18), g.EventDate);
		Assert.Equal(new[] { "Days", "Seconds" }, new[] { after(7), after(1) });
		// WaitInSecond counts real seconds: 1.8 of its 2 is not enough, 2.1 is, and the unguarded
		// transition then reaches Done.
		Host.Advance(1.8f);
		Assert.Equal("Seconds", o.currentStateName);
		Host.Advance(0.3f);
		Assert.Equal("Done", o.currentStateName);
		Assert.Equal(DateTime.MaxValue, GameManager.Instance.geteventdate(eventname.hacked));	// EventDone dropped it
	}

	[Fact]
	public void Conditions_answer_from_the_game_state_and_flow_tasks_set_it()
	{
		Game g = Scene.NewGame();
		GameManager gm = GameManager.Instance;
		Company c = g.CompanyProperties;
		Employee e = gm.generateEmployee2(3, null);
		gm.AddEmployee(e);
		foreach (string k in new[] { "tech", "usability", "aesthetic", "marketing" }) e.Stats[k].Value = 20.6f;	// 82.4 in all

		Assert.False(Holds(new CheckCompanyScore { variable = companyprop.averagescore, checkType = CompareMethod.GreaterOrEqualTo }));	// no feature yet
		c.CompanyFeatures.Add(new FeatureResult(10001, null, null, 8, 8, 8, 8));
		// One feature scoring 8 in each stat gives an average score of 8.
		Assert.True(Holds(new CheckCompanyScore { variable = companyprop.averagescore, ammount = 8, checkType = CompareMethod.EqualTo }));
		Assert.True(Holds(new CheckfeatureCount { ammount = 1, checkType = CompareMethod.EqualTo }));
		Assert.True(Holds(new CheckcontractCount { ammount = 0, checkType = CompareMethod.EqualTo }));
		// numberofemployee counts the CEO too: two people.
		Assert.True(Holds(new CheckProggressCount { prog = proggresstask.numberofemployee, ammount = 2, checkType = CompareMethod.EqualTo }));
		Assert.True(Holds(new CheckOffice { officelevel = 0, checkType = CompareMethod.EqualTo }));
		Assert.True(Holds(new CheckEmployeeStatsEvent { variable = checkvar.averagestats, ammount = 20, checkType = CompareMethod.EqualTo }));	// 82 / 4
		// EqualTo on money accepts a gap of 0.1, while GreaterThan fails when the amount equals
		// the cash.
		Assert.True(Holds(new CheckCompanyMoney { ammount = (float)c.Cash + 0.1f, checkType = CompareMethod.EqualTo }));
		Assert.False(Holds(new CheckCompanyMoney { ammount = (float)c.Cash, checkType = CompareMethod.GreaterThan }));
		// The share condition works in percent, hence the factor of 100.
		Assert.True(Holds(new CheckCompanyShare { ammount = gm.currentmarketshare[0] * 100, checkType = CompareMethod.EqualTo }));
		c.Companyinvestor.Add(new investorshare(0, 50));	// the owner keeps half of the net
		float net = -gm.payEmployeeSalary();	// no users yet, so no income nor upkeep; no rent below 3 features
		// The balance condition counts only the owner's half of the month's net.
		Assert.True(Holds(new CheckCompanyBalance { ammount = net / 2, checkType = CompareMethod.EqualTo }));

		// Holds while no message box is queued, and stops once one is.
		Assert.True(Holds(new UIMEssageboxDone()));
		GameProggress.Instance.addmessagebox("Hello");
		Assert.False(Holds(new UIMEssageboxDone()));
		// A roll at 100 % is read as a success by checkrollresult and one at 0 % as a failure.
		Scene.Run(new rollchance { successrate = 100 });
		Assert.True(Holds(new checkrollresult()));
		Scene.Run(new rollchance { successrate = 0 });
		Assert.False(Holds(new checkrollresult()));
		// No answer has been recorded for the poach event yet, so the check fails until
		// SetEventResponse stores answer 1.
		Checklasteventchoice choice = new Checklasteventchoice { ev = eventname.poach, ammount = 1, checkType = CompareMethod.EqualTo };
		Assert.False(Holds(choice));
		// dialog is set so that DialogDone can be seen to clear it.
		gm.dialog = true;
		Scene.Run(new DialogDone(), new SetEventResponse { ev = eventname.poach, response = 1 }, new Unlock { ui = UIName.Training },
			new AddObjective { objective = "Ship it" }, new AddObjective { objective = "Hire" }, new RemoveObjective { objective = "Hire" }, new DisableSave());
		Assert.True(Holds(choice));
		Assert.False(gm.dialog);
		Assert.True(g.Eventsave.Single(x => x.name == UIName.Training).stat);
		Assert.Equal(new[] { "Ship it" }, g.Objective);
		// savegame writes nothing after DisableSave; running EnableSave leaves the file on disk.
		string save = System.IO.Path.Combine(Application.persistentDataPath, "savedGames143.gd");
		gm.savegame();
		Assert.False(System.IO.File.Exists(save));
		Scene.Run(new EnableSave());
		Assert.True(System.IO.File.Exists(save));
		Scene.Run(new ShowGameOver { gameovertype = 1 });	// an ending that keeps the saves
		Assert.True(g.Gameover);
		// After the game-over ending neither savegame nor updatevolsetting writes the file again.
		System.IO.File.Delete(save);
		gm.savegame();
		gm.updatevolsetting();
		Assert.False(System.IO.File.Exists(save));
	}

	[Fact]
	public void Message_tasks_queue_messages_send_emails_and_reach_the_ticker_and_log()
	{
		Game g = Scene.NewGame();
		UIHUD hud = Office.Hud();
		GameManager gm = GameManager.Instance;
		g.CompanyProperties.CompanyFeatures.Add(new FeatureResult(10001, null, null, 8, 8, 8, 8));
		gm.usertemp = 1000;	// income 160
		// Value 1 of the poach event is the person named by [who], value 2 the rival named by
		// [rival], through the replacevar numbers in tags.
		gm.addevent(new eventtemp(eventname.poach, "Bob", "Rival Labs"));
		textreplace[] tags = { new textreplace { texttag = "[who]", replacevar = 1 }, new textreplace { texttag = "[rival]", replacevar = 2 } };
		// Kept in an array so the same task objects can be run again at the end.
		ActionTask[] boxes = { new CustomEventMessageBox { EventName = eventname.poach, replace = tags, Message = "[rival] calls [who]." },
			new CustomEventMessageBoxWithChoice { EventName = eventname.poach, replace = tags, Message = "[who] may go.", choice = new[] { "Keep" } },
			new CustomEventRandomMessageBox { EventName = eventname.poach, replace = tags, Message = new[] { "[who] got an offer." },
				image = new Sprite[0], choice = new[] { "Match: $$10$$", "Let go" } } };
		FSM fsm = new FSM();
		// Boxes holds the queued messages and the e-mail; the state is left only once the e-mail
		// window closes.
		fsm.AddState("Boxes", new CustomMessageBox { Message = "Hello", Title = "Hi" },
			new CustomMessageBoxWithChoice { Message = "Pick", choice = new[] { "A", "B" } },
			boxes[0], boxes[1], boxes[2],
			new CustomEmail { Sendername = "Ann", Senderaddress = "ann@example.com", Subject = "Hi", Message = "Welcome to [companyname].", response = new[] { "Thanks" } });
		fsm.AddState("Mentor", new Email { Sendername = "Mentor", Subject = "Tip", Message = "Hire early.", response = new string[0] });
		fsm.AddState("Tweets", new TweetCustom { actor = "[companyname]", tweet = "We ship!" }, new TweetCategory { Category = twitkategoty.goodscore, actor = "Fan", count = 3 },
			new Addlog { eventname = "Launch", eventtype = "story" }, new TweetRandom(), new TweetStartingStartup(), new TweetEmployeeHappy(),
			new TweetEmployeeMutter(), new TweetNewOffice(), new TweetFeatureWithGoodTech(), new TweetFeatureWithBadTech(), new TweetFeatureWithGoodUsability(),
			new TweetFeatureWithBadUsability(), new TweetFeatureWithGoodAesthetic(), new TweetFeatureWithBadAesthethic(), new TweetFeatureWithGoodOverallScore(),
			new TweetFeatureWithBadOverallScore(), new ShowCampusMagazine(), new ShowCutScene(), new ShowExhibition(), new ShowManOfTheYear(),
			new ShowNationalNewspaper(), new ShowStartupDaily(), new ShowVotingTime(), new ActiveDisableButton { uiname = UIName.Hire, active = true });
		fsm.AddState("Done");
		fsm.AddTransition("Boxes", "Mentor", new UIClosed { UIname = UIName.Email });
		fsm.AddTransition("Mentor", "Tweets", null);
		fsm.AddTransition("Tweets", "Done", null);
		FSMOwner o = Scene.Owner(fsm);
		Scene.Frames(2);

		Assert.Equal(new[] { "Hello", "Pick", "Rival Labs calls Bob.", "Bob may go.", "Bob got an offer." },
			GameProggress.Instance.messageboxlist.Select(m => m.content));
		messageboxnode last = GameProggress.Instance.messageboxlist.Last();
		Assert.Equal(new[] { "Match: $16", "Let go" }, last.choice);	// $$10$$: 10 % of the income
		Assert.Equal(eventname.poach, last.ev);
		Transform mail = hud.transform.parent.FindChild("Mail");
		Func<string, string> shown = n => mail.FindChild("Panel/Content/" + n).GetComponent<UnityEngine.UI.Text>().text;
		Assert.Equal("Boxes", o.currentStateName);	// the e-mail waits for its reply
		// [companyname] in the e-mail body is replaced with the company's name.
		Assert.Equal(new[] { "Name : Ann", "Email Sender : ann@example.com", "Welcome to Ada's Company." },
			new[] { shown("Name"), shown("EmailSender"), shown("EmailContent/View/Replies/Body/Text") });
		// Replying closes the e-mail; three frames then carry the graph through Mentor and Tweets,
		// both left by unguarded transitions, to Done.
		mail.GetComponent<UIEmail>().setResponse(0);
		Scene.Frames(3);
		Assert.Equal("Done", o.currentStateName);
		// The Mentor e-mail now fills the same window, with a sender address of its own though the
		// task sets none.
		Assert.Equal("Email Sender : mentor@example.com", shown("EmailSender"));
		UITickerScript ticker = hud.transform.FindChild("Chirup").GetComponent<UITickerScript>();
		Assert.Contains(ticker.TweetList, t => t.Name == "Ada's Company" && t.Tweet == "We ship!");
		// TweetCategory posts exactly one goodscore tweet for its actor, naming the company.
		Assert.Single(ticker.TweetList, t => t.Name == "Fan" && t.Tweet == "Ada's Company got a top review.");
		// Addlog appends a JSON line to proggressdata.json, with the log's name and type as its
		// EventName and EventInformation.
		string log = System.IO.File.ReadAllLines(System.IO.Path.Combine(Application.persistentDataPath, "proggressdata.json")).Last();
		Assert.Contains("\"EventName\":\"Launch\",\"EventInformation\":\"story\"", log);
		Assert.False(hud.transform.FindChild("ButtonLayout/Employee/Child/HireEmployee/Disabled").gameObject.activeSelf);	// the hire button unlocked

		// The poach event is removed before being added again, so the reused tasks read the new
		// values, and the doubled income turns the $$10$$ choice into $32.
		gm.removeevent(eventname.poach);
		gm.addevent(new eventtemp(eventname.poach, "Carol", "Huba"));	// the same event again, with new values
		gm.usertemp = 2000;	// income 320
		Scene.Run(boxes);
		Assert.Equal(new[] { "Huba calls Carol.", "Carol may go.", "Carol got an offer." }, GameProggress.Instance.messageboxlist.TakeLast(3).Select(m => m.content));
		Assert.Equal(new[] { "Match: $32", "Let go" }, GameProggress.Instance.messageboxlist.Last().choice);
	}
}
