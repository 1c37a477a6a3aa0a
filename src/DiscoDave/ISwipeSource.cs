/*
 * Polled input source whose Update returns the current swipe, with HasValue set when one exists.
 */
using UnityEngine;

namespace DiscoDave
{
	public interface ISwipeSource{
		Swipe Update();
	}
}
