// The command line: `new "Founder" "Company" DAYS` or `continue DAYS` runs the game that many days, printing each day
// what the HUD shows beside the game's own log, then saves; `event` runs the event example.
using System;
using UnityEngine;

static class Program
{
	static int Main(string[] args)
	{
		string cmd = args.Length > 0 ? args[0] : string.Empty;
		if (!(cmd == "new" && args.Length == 4 || cmd == "continue" && args.Length == 2 || cmd == "event" && args.Length == 1))
		{
			Console.Error.WriteLine("usage: host new \"Founder Name\" \"Company Name\" DAYS | host continue DAYS | host event");
			return 2;
		}
		Boot.Start();
		if (cmd == "event") return EventExample.Run();
		if (cmd == "new") Boot.NewGame(args[1], args[2]);
		else if (!Boot.Continue())
		{
			Console.Error.WriteLine("No saved game in " + Application.persistentDataPath);
			return 1;
		}
		Console.WriteLine("[HUD] " + Boot.Hud());
		Boot.RunDays(int.Parse(args[args.Length - 1]), day => Console.WriteLine("[HUD day " + day + "] " + Boot.Hud()));
		GameManager.Instance.savegame();
		Console.WriteLine("[saved] " + Application.persistentDataPath);
		return 0;
	}
}
