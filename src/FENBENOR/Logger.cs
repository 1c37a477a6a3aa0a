/*
 * Appends each message and a newline to a UI Text, so the text keeps growing.
 */
using System;
using UnityEngine.UI;

namespace FENBENOR
{
	public class Logger : ILogger
	{
		private Text _text;

		public Logger(Text text)
		{
			_text = text;
		}

		public void Log(string message)
		{
			_text.text += message + Environment.NewLine;
		}
	}
}
