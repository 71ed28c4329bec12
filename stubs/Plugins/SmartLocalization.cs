// Stand-in for SmartLocalization's LanguageManager: not the real library; only what src/ calls. It reads its texts
// from the plain file LanguageManager.DataFile.
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace SmartLocalization
{
	public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);

	public class LanguageManager
	{
		// Path of the texts, set by the host before the first Instance: one key=value a line, split at the first '=';
		// a literal \n in a value becomes a line break.
		public static string DataFile;
		static LanguageManager instance;
		readonly Dictionary<string, string> texts = new Dictionary<string, string>();

		public static LanguageManager Instance { get { return instance ?? (instance = new LanguageManager()); } }
		public static bool HasInstance { get { return instance != null; } }

		// The language never changes here, so this is never raised.
		public event ChangeLanguageEventHandler OnChangeLanguage;

		LanguageManager()
		{
			if (DataFile == null || !File.Exists(DataFile)) { Debug.LogWarning("No localization file: " + DataFile); return; }
			foreach (string line in File.ReadAllLines(DataFile))
			{
				int i = line.IndexOf('=');
				if (i > 0) texts[line.Substring(0, i)] = line.Substring(i + 1).Replace("\\n", "\n");
			}
		}

		// A key the file lacks gives the key itself, so the callers (which split or show the text) go on.
		public string GetTextValue(string key) { string v; return texts.TryGetValue(key, out v) ? v : key; }
	}
}
