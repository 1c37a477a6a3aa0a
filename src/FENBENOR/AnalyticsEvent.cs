/*
 * Builds a named analytics event as a chainable set of key-value parameters. Each Add returns the
 * same event. Adding an existing key throws, because Dictionary.Add rejects duplicates. AsDict
 * returns the live dictionary.
 */
using System.Collections.Generic;

namespace FENBENOR
{
	public class AnalyticsEvent
	{
		public IDictionary<string, object> _dict;

		public AnalyticsEvent(string name)
		{
			Name = name;
			_dict = new Dictionary<string, object>();
		}

		public string Name { get; private set; }

		public AnalyticsEvent Add(string key, string value)
		{
			_dict.Add(key, value);
			return this;
		}

		public AnalyticsEvent Add(string key, float value)
		{
			_dict.Add(key, value);
			return this;
		}

		public IDictionary<string, object> AsDict()
		{
			return _dict;
		}
	}
}
