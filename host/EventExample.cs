// The graph editor's part, once: an event FSM built in code from the game's own tasks (a condition, a cash action, a
// message box), run on an FSMOwner in the running game; prints what changed.
using NodeCanvas.StateMachines;
using ParadoxNotion;
using UnityEngine;

public static class EventExample
{
	public static int Run()
	{
		Boot.NewGame("Ada Lovelace", "Ada's Company");
		Company c = GameManager.GameInstance.CompanyProperties;
		double cash = c.Cash;
		int messages = GameProggress.Instance.messageboxlist.Count;

		FSM fsm = new FSM();
		fsm.AddState("Init");
		fsm.AddState("Grant", new AddCash { cash = 2500 },
			new CustomMessageBox { Title = "City Grant", Message = "The city gives $2500 to young companies." });
		fsm.AddState("Done");
		fsm.AddTransition("Init", "Grant", new CheckCompanyMoney { ammount = 1000, checkType = CompareMethod.GreaterOrEqualTo });
		fsm.AddTransition("Grant", "Done", null);
		FSMOwner owner = new GameObject("GrantEvent").AddComponent<FSMOwner>();
		owner.graph = fsm;
		owner.StartBehaviour();
		for (int i = 0; i < 10 && owner.currentStateName != "Done"; i++) Host.Step(Boot.FrameTime);

		System.Console.WriteLine("[event] state " + owner.currentStateName + ", cash " + cash + " -> " + c.Cash
			+ ", messages queued " + messages + " -> " + GameProggress.Instance.messageboxlist.Count);
		return owner.currentStateName == "Done" ? 0 : 1;
	}
}
