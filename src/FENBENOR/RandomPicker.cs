/*
 * Picks a random element that satisfies a predicate, or a fixed default when none does. Pick
 * shuffles its own copy of the elements and returns the first match, so every matching element can
 * be chosen.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace FENBENOR
{
	public class RandomPicker<T> : IPicker<T>  where T:class
	{
		private List<T> _elements;
		private Func<T, bool> _predicate;
		private T _defaultz;

		public RandomPicker(IEnumerable<T> elements, Func<T, bool> predicate, T defaultz)
		{
			_elements = new List<T>(elements);
			_predicate = predicate;
			_defaultz = defaultz;
		}

		public T Pick()
		{
			_elements.Shuffle();
			T first = _elements.FirstOrDefault(_predicate);
			return first == null ? _defaultz : first;
		}
	}
}
