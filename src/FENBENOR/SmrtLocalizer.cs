/*
 * Adapts SmartLocalization's LanguageManager to ILocalizer. SetLocale stores the completion
 * callback and asks the manager to change language. The manager's change event calls that callback
 * once with the loaded language code, then clears it. A second SetLocale before the event replaces
 * the first callback.
 */
using System;
using SmartLocalization;

namespace FENBENOR
{
	public class SmrtLocalizer : ILocalizer
	{
		private LanguageManager _languageManager;
		private Action<string> _changedLanguageCallback;

		public SmrtLocalizer(LanguageManager languageManager)
		{
			_languageManager = languageManager;

			_languageManager.OnChangeLanguage += LanguageChanged;
		}

		private void LanguageChanged(LanguageManager thisLanguageManager)
		{
			if (_changedLanguageCallback != null)
			{
				_changedLanguageCallback(GetLocale());
				_changedLanguageCallback = null;
			}
		}

		public string Get(string id)
		{
			return _languageManager.GetTextValue(id);
		}

		/// <summary>
		/// The stored text is used as a string.Format pattern, so {0} in the text takes the first
		/// parameter.
		/// </summary>
		public string Get(string id, params string[] formatParams)
		{
			string value = _languageManager.GetTextValue(id);
			return string.Format(value, formatParams);
		}

		public void SetLocale(string locale, Action<string> done)
		{
			_changedLanguageCallback = done;
			_languageManager.ChangeLanguage(locale);
		}

		public string GetLocale()
		{
			return _languageManager.CurrentlyLoadedCulture.languageCode;
		}
	}
}
