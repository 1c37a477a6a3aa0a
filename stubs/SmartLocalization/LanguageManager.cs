/*
 * Stand-in for SmartLocalization: a small working LanguageManager that loads a language's
 * key/value file (Resources/Localization/<code>.txt, one KEY=value a line, \n for a line break),
 * answers GetTextValue, and raises OnChangeLanguage once the language is loaded.
 */
using System.Collections.Generic;
using UnityEngine;

namespace SmartLocalization
{
	public class SmartCultureInfo
	{
		public string languageCode;
	}

	public delegate void ChangeLanguageEventHandler(LanguageManager thisLanguageManager);

	public class LanguageManager
	{
		static LanguageManager _instance;
		readonly Dictionary<string, string> _texts = new Dictionary<string, string>();

		public static LanguageManager Instance { get { return _instance ?? (_instance = new LanguageManager()); } }
		public SmartCultureInfo CurrentlyLoadedCulture { get; private set; }
		public event ChangeLanguageEventHandler OnChangeLanguage;

		public void ChangeLanguage(string languageCode)
		{
			var file = Resources.Load("Localization/" + languageCode) as TextAsset;
			if (file == null) { Debug.Log("[localization] no language " + languageCode); return; }
			_texts.Clear();
			foreach (var line in file.text.Split('\n'))
			{
				var split = line.IndexOf('=');
				if (split > 0) _texts[line.Substring(0, split).Trim()] = line.Substring(split + 1).TrimEnd('\r').Replace("\\n", "\n");
			}
			CurrentlyLoadedCulture = new SmartCultureInfo { languageCode = languageCode };
			if (OnChangeLanguage != null) OnChangeLanguage(this);
		}

		public string GetTextValue(string key)
		{
			string value;
			return _texts.TryGetValue(key, out value) ? value : null;
		}
	}
}
