/*
 * Tutorial events compare by their name string, so separately built events with the same name are
 * equal. EmptyTutorial accepts every event and does nothing with it.
 */
using System;

namespace DiscoDave
{
	public struct TutorialEvent : IEquatable<TutorialEvent>
	{
		private string _name;

		public TutorialEvent (string name)
		{
			_name = name;
		}

		public bool Equals (TutorialEvent other)
		{
			return _name.Equals(other._name);
		}
	}

	public class EmptyTutorial : ITutorial
	{
		public EmptyTutorial ()
		{
		}

		public void Consume (TutorialEvent evnt)
		{
		}
	}
}
