/*
 * Tests an employee's life in the office, from beam-in through work and a vacation to firing,
 * driven by a NodeCanvas FSM built from the game's own tasks. They also cover a clicked lamp's
 * delayed hide, a dialogue trigger that hides itself while it talks, and the developer tools with
 * the feedback form. Each test starts from Scene.NewGame, which first deletes the files in
 * Application.persistentDataPath. Time moves through Host.Advance, in seconds as the assertions
 * read it, and through Scene.Frames.
 */
using System;
using System.IO;
using System.Linq;
using NodeCanvas.DialogueTrees;
using NodeCanvas.StateMachines;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The office's employees, its dialogues and the developer tools.
public class OfficeTests
{
	/// <summary>
	/// Replaces the path's waypoints with one new "Waypoint" object per point, placed at that point
	/// and kept in the order given, so a route ends at its last point.
	/// </summary>
	static void Way(SWS.PathManager path, params Vector3[] points)
	{
		path.waypoints = points.Select(p => { Transform t = new GameObject("Waypoint").transform; t.position = p; return t; }).ToArray();
	}

	[Fact]
	public void A_hired_employee_beams_in_walks_to_work_beams_out_on_vacation_and_back_and_leaves_when_fired()
	{
		Scene.NewGame();
		// Fixing Unity's random seed makes generateEmployee2 produce the same employee on every
		// run.
		UnityEngine.Random.InitState(21);
		UIHUD hud = Office.Hud();	// the vacation's end shows through the result window
		GameManager gm = GameManager.Instance;
		// The spawn point's first child is moved to a known place, so the beam-in position can be
		// checked exactly.
		gm.SpawnPoint.GetChild(0).position = new Vector3(5, 60, 0);
		Employee e = gm.generateEmployee2(3, null);
		gm.AddEmployee(e);
		EmployeeBehavior eb = gm.getemployeebehavior(e);
		Animator anim = eb.GetComponent<Animator>();
		Assert.Equal(new Vector3(5, 60, 0), eb.transform.position);	// beams in at the spawn point
		Assert.Equal(4, anim.GetInteger("State"));

		// The office's paths (blank in the scene) and the employee's graph, from the game's employee tasks.
		RouteManager rm = GameObject.FindGameObjectWithTag("RouteManager").GetComponent<RouteManager>();
		// The employee's number picks its own working, work and exit routes from the per-desk
		// arrays below.
		int desk = eb.employeenumber;
		Way(rm.EnterRoute, new Vector3(5, 5, 0), new Vector3(5, 0, 0));
		foreach (SWS.PathManager walk in rm.WalkingRoute) Way(walk, new Vector3(5, -3, 0), new Vector3(5, 0, 0));
		Way(rm.WorkingRoute[desk], new Vector3(10, 0, 0), new Vector3(20, 0, 0));
		Way(rm.work[desk], new Vector3(20, -2, 0));
		Way(rm.ExitWorkingRoute[desk], new Vector3(10, 0, 0), new Vector3(0, 0, 0));
		// A transition with a null condition moves on once the state's task finishes, as Scene.Run
		// relies on. Appear therefore waits 3 seconds before Enter, and Back returns to Appear, so
		// a returning employee beams in again.
		FSM fsm = new FSM();
		fsm.AddState("Appear", new WaitInSecond { timeToWait = 3 });
		fsm.AddState("Enter", new SetEmployeeRoute { route = routetype.enter });
		fsm.AddState("Next", new setNextRoute());
		fsm.AddState("Walk", new SeekWalkingRoute());
		fsm.AddState("GoWork", new SetEmployeeRoute { route = routetype.gowork });
		fsm.AddState("Work", new work());
		fsm.AddState("Away", new SetEmployeeRoute { route = routetype.exit });
		fsm.AddState("Back", new SetEmployeeRoute { route = routetype.appear });
		fsm.AddState("Leave", new SetEmployeeRoute { route = routetype.exitwork });
		fsm.AddState("Gone", new dispose());
		fsm.AddTransition("Appear", "Enter", null);
		fsm.AddTransition("Enter", "Next", new EmployeeFInishWalk());
		// Next goes to GoWork when isgotoWork holds; the unconditioned move to Walk is listed
		// after it, and Walk comes back to Next once its route ends.
		fsm.AddTransition("Next", "GoWork", new isgotoWork());
		fsm.AddTransition("Next", "Walk", null);
		fsm.AddTransition("Walk", "Next", new EmployeeFInishWalk());
		fsm.AddTransition("GoWork", "Work", new EmployeeFInishWalk());
		// Work is left only through the employee's status: vacation leads to Away, and fired leads
		// to Leave, which walks the exit route and then disposes of the employee.
		fsm.AddTransition("Work", "Away", new checkemployestats { stat = stats.vacation });
		fsm.AddTransition("Work", "Leave", new checkemployestats { stat = stats.fired });
		fsm.AddTransition("Away", "Back", new checkemployestats { stat = stats.work });
		fsm.AddTransition("Back", "Appear", null);
		fsm.AddTransition("Leave", "Gone", new EmployeeFInishWalk());
		FSMOwner o = eb.gameObject.AddComponent<FSMOwner>();
		o.graph = fsm;
		o.StartBehaviour();

		// After Appear's 3-second wait, the employee is still on its way down.
		Host.Advance(3);
		Assert.Equal(new Vector3(5, 10, 0), eb.transform.position);	// 50 below the spawn point
		Host.Advance(10);
		Assert.Equal(new Vector3(20, -2, 0), eb.transform.position);	// at the desk
		Assert.Equal(2, anim.GetInteger("State"));

		gm.addevent(new eventtemp(eventname.vacation, e.Employeename, "1"));	// a week by the sea
		Scene.Run(new SendVacationEvent { EventName = eventname.vacation, employeeindex = 1, vacationindex = 2 });
		Scene.Frames(1);
		Assert.Equal(3, anim.GetInteger("State"));	// the beam-out animation
		eb.beammove();	// the animation's event
		Host.Advance(3.1f);
		Assert.True(eb.Beam);	// hidden
		Assert.Equal(48, eb.transform.position.y, 3);

		Boot.RunDays(4);	// a day passes a second
		Assert.Equal(4, anim.GetInteger("State"));	// beams in again, down from the spawn point
		Assert.Equal(5, eb.transform.position.x, 3);
		Assert.InRange(eb.transform.position.y, 50, 60);
		hud.Result.GetComponent<UIResult>().checkqueue();	// the player closes the vacation's result
		Host.Advance(13);
		Assert.Equal(new Vector3(20, -2, 0), eb.transform.position);
		Assert.False(eb.Beam);

		o.TriggerState("GoWork");	// off to the desk once more, held on the way by a floor trigger and sent away:
		Host.Advance(1);
		eb.wait(60);
		eb.sendvacation2();
		Host.Advance(6);	// the walk goes on, and the beam out starts at the desk
		Assert.Equal(3, anim.GetInteger("State"));
		// Status and state are set by hand, so the FSM is back in Work, the only state whose
		// transition to Leave reacts to the fired status.
		eb.Status = stats.work;	// back at the desk, as a vacation's end sets it
		o.TriggerState("Work");

		gm.FireEmployee(e);
		Host.Advance(10);
		// Assert.Null would still see the C# reference. Unity's overloaded == reports a destroyed
		// object as null, so the check goes through ==.
		Assert.Null(gm.getemployeebehavior(e));
		Assert.True(eb == null);	// destroyed
	}

	/// <summary>
	/// Logs OnEnable and OnDisable in the order they run, so a test can see a hide followed by a
	/// show.
	/// </summary>
	class Seen : MonoBehaviour
	{
		public string log = string.Empty;
		void OnEnable() { log += "shown "; }
		void OnDisable() { log += "hidden "; }
	}

	[Fact]
	public void A_clicked_lamp_stays_clickable_for_another_disposedelay_then_hides()
	{
		Scene.NewGame();
		GameObject lamp = new GameObject("Lamp");
		lamp.transform.SetParent(new GameObject("Lamps").transform, false);
		ClickObject click = lamp.AddComponent<ClickObject>();
		click.disposedelay = 1;
		// SendMessage calls OnMouseDown by name, even if it is private, in the same way a mouse
		// click would.
		lamp.SendMessage("OnMouseDown");
		Host.Advance(1.5f);
		Assert.True(lamp.activeSelf);
		Host.Advance(1);
		Assert.False(lamp.activeSelf);
	}

	[Fact]
	public void StartDialogue_hides_its_trigger_for_the_dialogue_and_shows_it_at_the_end()
	{
		Scene.NewGame();
		GameObject trigger = new GameObject("Talk");
		StartDialogue talk = trigger.AddComponent<StartDialogue>();
		talk.dialogueController = new GameObject("Dialogue").AddComponent<DialogueTreeController>();
		talk.agent = new GameObject("Mentor").AddComponent<DialogueActor>();
		Seen seen = trigger.AddComponent<Seen>();
		// AddComponent on an active object already ran OnEnable and logged "shown ", so the log is
		// cleared before start() is called.
		seen.log = string.Empty;
		talk.start();
		Assert.Equal("hidden shown ", seen.log);
		Assert.True(trigger.activeSelf);
	}

	[Fact]
	public void Developer_tools_set_the_day_length_and_add_cash_and_feedback_is_kept_only_when_complete()
	{
		Game g = Scene.NewGame();
		UIHUD hud = Office.Hud();
		UICommand command = Scene.Window<UICommand>("Command", null, "Text:Text");
		command.editspeed(-5);	// not below 0
		command.editspeed(2);
		Assert.Equal("Date Delay : 2 Seconds", command.transform.FindChild("Text").GetComponent<Text>().text);
		command.Apply();
		DateTime start = g.Date;
		// With a 2-second day, 6.01 seconds cross exactly three day boundaries.
		Host.Advance(2 * 3 + 0.01f);
		Assert.Equal(3, (g.Date - start).Days);
		TimeEditor editor = Scene.Window<TimeEditor>("TimeEditor", null, "Text:Text");
		editor.add(1);
		Scene.Frames(1);
		Assert.Equal("3/day", editor.transform.FindChild("Text").GetComponent<Text>().text);
		start = g.Date;
		// add(1) raises the day to 3 seconds, so 6.01 seconds now pass only two days.
		Host.Advance(3 * 2 + 0.01f);
		Assert.Equal(2, (g.Date - start).Days);

		double cash = g.CompanyProperties.Cash;
		hud.addcash(5000);
		Assert.Equal(cash + 5000, g.CompanyProperties.Cash);

		Transform form = hud.transform.parent.FindChild("Feedback");	// the form's fields are wired before it opens
		Scene.Add(form, "Input:InputField", "Input/Placeholder:Text", "Thanks", "Missing");
		UIFeedBack feedback = form.gameObject.AddComponent<UIFeedBack>();
		feedback.feedbacktexttransform = form.FindChild("Input");
		feedback.notif = form.FindChild("Thanks");
		feedback.notif2 = form.FindChild("Missing");
		form.gameObject.SetActive(true);
		// Scene.NewGame deleted the files here, so the file can only exist if sendfeedback wrote
		// it.
		string file = Path.Combine(Application.persistentDataPath, "feedback.json");
		string[] given = { "Ada", "ada@example.com", "More desks, please." };
		for (int missing = 0; missing < 3; missing++)
		{
			// Blanks field number missing. For example, missing = 1 gives {"Ada", "", "More desks,
			// please."}, so each pass leaves exactly one of the three fields empty.
			string[] v = given.Select((x, i) => i == missing ? string.Empty : x).ToArray();
			feedback.setfeedbackname(v[0]);
			feedback.setfeedbackemail(v[1]);
			feedback.setfeedbacktext(v[2]);
			feedback.sendfeedback();
			Assert.True(feedback.notif2.gameObject.activeSelf);
			Assert.False(File.Exists(file));
		}
		// The loop's last pass left the name and email set and only the text empty, so setting the
		// text completes the form.
		feedback.setfeedbacktext(given[2]);
		feedback.sendfeedback();
		Assert.True(feedback.notif.gameObject.activeSelf);
		// The JSON keeps the fields in the order Name, Email, Feedback.
		Assert.Contains("\"Name\":\"Ada\",\"Email\":\"ada@example.com\",\"Feedback\":\"More desks, please.\"", File.ReadAllText(file));
	}
}
