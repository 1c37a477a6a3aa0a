/*
 * Shuffles a list in place. As n counts down from Count, each step swaps a random index below n
 * into position n-1. Lists with 0 or 1 items are left unchanged.
 */
using System;
using System.Collections.Generic;

namespace FENBENOR
{
	public static class MathUtils
	{
		public static void Shuffle<T>(this IList<T> list)
		{
			var n = list.Count;
			var rnd = new Random();
			while (n > 1)
			{
				int k = rnd.Next(0, n);
				n--;
				T value = list[k];
				list[k] = list[n];
				list[n] = value;
			}
		}
	}
}
