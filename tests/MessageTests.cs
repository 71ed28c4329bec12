/*
 * Tests of the HUD's pop-ups: queued message boxes with answers, emails with replies, a generic
 * event that runs its FSM on a set day, and the tweet ticker, log lines and tweet feed. Each test
 * builds the office HUD through Office.Hud and then reads the texts the scripts wrote. The Event
 * helper builds eventnode objects directly, with an FSM owner on a new GameObject.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using NodeCanvas.StateMachines;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MessageTests
{
	/// <summary>
	/// Returns the Text component on a child found by path under t.
	/// </summary>
	static Text Text(Transform t, string path) => t.FindChild(path).GetComponent<Text>();

	/// <summary>
	/// Presses and releases the right mouse button, then runs one frame so the HUD sees the click.
	/// </summary>
	static void RightClick()
	{
		Input.SetMouseButton(1, true);
		Input.SetMouseButton(1, false);
		Scene.Frames(1);
	}

	[Fact]
	public void Queued_messages_show_in_turn_and_the_chosen_answer_is_the_events_response()
	{
		Scene.NewGame();
		UIHUD hud = Office.Hud();
		Random.InitState(3);
		GameProggress.Instance.addmessagebox("The rent is due.", "Rent");
		// The second message is a question with three answers, tied to eventname.sponsor.
		GameProggress.Instance.addmessagebox("Sponsor our show?", "Offer", 2, null, new[] { "Yes", "No", "Later" }, null, eventname.sponsor);
		Transform box = hud.Messagebox;
		const string text = "MessageBoxLayout/Content/";
		Assert.True(box.gameObject.activeSelf && GameManager.Instance.IsPaused);
		Assert.Equal("Rent", Text(box, text + "Title").text);

		// Closing the first message brings up the next one in the queue.
		box.GetComponent<UIMessageBox>().Close();
		Assert.Equal("Offer", Text(box, text + "Title").text);
		RightClick();	// a question waits for its answer
		Assert.True(box.gameObject.activeSelf);
		Transform answers = box.FindChild(text + "TextLayout/Prop/AnswerLayout");
		// Finds the button by its label instead of assuming the buttons keep the order of the
		// answers.
		int button = Enumerable.Range(0, 3).First(i => Text(answers.GetChild(i), "Text").text == "Later");
		box.GetComponent<UIMessageBox>().setchoice(button);
		// The recorded response is 2, the index of "Later" in the answers array, not the position
		// of the button that was clicked.
		Assert.Equal(2, GameManager.Instance.getresponse(eventname.sponsor));
		Assert.False(box.gameObject.activeSelf);
		Assert.False(GameManager.Instance.IsPaused);
	}

	[Fact]
	public void An_email_shows_waits_for_its_reply_and_records_it()
	{
		Scene.NewGame();
		UIHUD hud = Office.Hud();
		GameManager.Instance.SendEmail("Ben", null, "ben@mail", new[] { "Accept", "Decline" }, "Offer", "Work with us?");
		Transform mail = hud.transform.parent.FindChild("Mail");
		UIEmail email = mail.GetComponent<UIEmail>();
		Assert.True(mail.FindChild("Notif").gameObject.activeSelf && GameManager.Instance.IsPaused);
		email.reademail();
		Assert.Equal("Subject : Offer", Text(mail, "Panel/Content/Subject").text);
		// Reply slot n shows answer n, so Reply1 holds the second answer.
		Assert.Equal("Decline", Text(mail, "Panel/Content/EmailContent/View/Replies/Reply1/Text").text);
		// With only two answers, the third reply slot stays hidden.
		Assert.False(mail.FindChild("Panel/Content/EmailContent/View/Replies/Reply2").gameObject.activeSelf);
		email.Close();
		// Closing the email leaves the page open while it still waits for a reply.
		Assert.True(hud.isPageOpen(UIName.Email));

		email.setResponse(1);
		Assert.False(hud.isPageOpen(UIName.Email));
		// This email was sent with no event, so its reply is stored under eventname.none.
		Assert.Equal(1, GameManager.Instance.getresponse(eventname.none));
		Assert.False(GameManager.Instance.IsPaused);
	}

	/// <summary>
	/// Creates the eventnode without running its constructor, then sets only its name, trigger
	/// parameters and FSM, placed on a new GameObject owned by an FSMOwner.
	/// </summary>
	static eventnode Event(eventname name, FSM fsm, params unlocktriggerparameter[] par)
	{
		eventnode e = (eventnode)RuntimeHelpers.GetUninitializedObject(typeof(eventnode));
		e.name = name;
		e.par = par;
		e.eventfsm = new GameObject(name + "Event").AddComponent<FSMOwner>();
		e.eventfsm.graph = fsm;
		return e;
	}

	[Fact]
	public void A_generic_event_whose_conditions_hold_runs_its_FSM_on_its_date()
	{
		Game g = Scene.NewGame();
		UIHUD hud = Office.Hud();
		FSM grant = new FSM(), sabotage = new FSM();
		grant.AddState("Init");
		// Entering Grant adds 2500 cash and shows a message box titled "City Grant".
		grant.AddState("Grant", new AddCash { cash = 2500 }, new CustomMessageBox { Title = "City Grant", Message = "The city helps." });
		// A null condition lets Init move straight on to Grant.
		grant.AddTransition("Init", "Grant", null);
		sabotage.AddState("Init");
		EventList list = Object.FindObjectOfType<EventList>();
		list.nonconditionalelist = new[] {
			Event(eventname.sabotage, sabotage, new unlocktriggerparameter { triggertype = unlocktrigger.employeeminimum, parameter = 5 }),
			Event(eventname.inspiring, grant) };
		g.GenericEventdate.Clear();
		// Leaves a single generic event date, three days ahead.
		g.GenericEventdate.Add(g.Date.AddDays(3));
		double cash = g.CompanyProperties.Cash;

		Boot.RunDays(2);
		// Two days in, the date has not been reached, so the grant FSM has not started.
		Assert.False(list.nonconditionalelist[1].eventfsm.isRunning);
		Random.InitState(1);	// draws the sabotage were its condition ignored
		Boot.RunDays(1);
		// Gives the FSM frames to start and to pass from Init into Grant.
		Scene.Frames(2);
		Assert.Equal("Grant", list.nonconditionalelist[1].eventfsm.currentStateName);
		Assert.False(list.nonconditionalelist[0].eventfsm.isRunning);
		Assert.Equal(new[] { eventname.inspiring }, g.Lastgenericevent);
		Assert.Equal(cash + 2500, g.CompanyProperties.Cash);
		Assert.Equal("City Grant", Text(hud.Messagebox, "MessageBoxLayout/Content/Title").text);
		Assert.NotEmpty(g.GenericEventdate);	// the next year's dates are drawn
	}

	[Fact]
	public void Tweets_reach_the_ticker_and_log_lines_show_one_after_another()
	{
		Game g = Scene.NewGame();
		UIHUD hud = Office.Hud();
		GameManager.Instance.addTweet("Bob", "I use [companyname]!", 1);
		// the showing tweet has fully entered the screen: its edge leaves the right collider
		hud.transform.FindChild("Chirup/Tweets/T0/Edge").SendMessage("OnTriggerExit2D", new GameObject("RightCollider").AddComponent<Collider2D>());
		Scene.Frames(1);
		// The [companyname] placeholder is replaced with the company name, and the text goes to
		// the next slot, T1.
		Assert.Equal("<color=#f73739> @Bob</color> \"I use " + g.CompanyProperties.CompanyName + "!\"", Text(hud.transform, "Chirup/Tweets/T1").text);

		GameManager.Instance.addlog("First");
		GameManager.Instance.addlog("Second");
		Text line = Text(hud.transform, "Log/Panel/Text");
		Assert.Equal("First", line.text);
		Scene.Frames(70);	// slide in, wait, slide out
		Assert.Equal("Second", line.text);

		// the feed window: each tweet shows 2 s after the last one left, for chirupdelay (5 s) unless hidden by hand
		UIChirup feed = Scene.Window<UIChirup>("Feed", null, "Image:Animator", "Image/Text:Text");
		// Queues three tweets; the feed shows them one at a time.
		foreach (string t in new[] { "one", "two", "three" }) feed.addTweet("Bob", t);
		Host.Advance(2.5f);
		feed.gohide();	// "two" shows at 4.5 s, until 9.5 s
		Host.Advance(6.75f);
		// 2.5 + 6.75 = 9.25 s, which is before 9.5 s, so "two" is still on screen.
		Assert.Equal("<b>Bob</b> two", Text(feed.transform, "Image/Text").text);
	}
}
