/*
 * A pass-through localizer. Lookups return the id unchanged and ignore format parameters.
 * SetLocale reports the requested locale straight back, and GetLocale always returns en-US.
 */
using System;
using SmartLocalization;

namespace FENBENOR
{
	public class EmptyLocalization : ILocalizer
	{
		public string Get(string id)
		{
			return id;
		}

		public string Get(string id, params string[] formatParams)
		{
			return id;
		}

		public void SetLocale(string locale, Action<string> done)
		{
			if (done != null)
			{
				done(locale);
			}
		}

		public string GetLocale()
		{
			return "en-US";
		}
	}
}
