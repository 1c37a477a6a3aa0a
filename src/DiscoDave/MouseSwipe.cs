/*
 * Turns mouse-button drags into swipes. IdSource hands out increasing ids that can be shared
 * between sources. MouseSwipe takes one id per button press and, for every frame the button stays
 * down, reports the drag from the press point under that id.
 */
using System;
using UnityEngine;

namespace DiscoDave
{
	public class IdSource{

		private int _id;
		public IdSource ()
		{
		}

		public int NextId(){
			// Pre-increment makes the first id 1.
			return ++_id;
		}
	}

	/// <summary>
	/// Generates a swipe on MouseDown and keeps issuing until we release the button
	/// </summary>
	public class MouseSwipe : ISwipeSource
	{
		private IdSource _idSource;
		private float _minDist;

		private Vector3 _currentSwipeStartPos;
		private int _currentSwipeId;

		public MouseSwipe(IdSource idSource, float minDist)
		{
			_idSource = idSource;
			_minDist = minDist;
		}

		public Swipe Update ()
		{
			var result = new Swipe();

			if (Input.GetMouseButtonDown (0)) {
				_currentSwipeStartPos = Input.mousePosition;
				_currentSwipeId = _idSource.NextId();
			}

			if (Input.GetMouseButton (0)) {
				var current = Input.mousePosition - _currentSwipeStartPos;
				// A swipe counts only once the drag exceeds minDist pixels. Until then Direction
				// is still filled in, but HasValue stays false.
				result.HasValue = Vector3.Magnitude(current) > _minDist;
				result.Direction = Vector3.Normalize(current);
				result.Id = _currentSwipeId;
			}
			return result;
		}

		#region Static

		public static MouseSwipe ResolutionIndependent(IdSource idSource, float swipeMinInches) {
			float dpi = Screen.dpi;
			// Converts inches to pixels, for example 0.2 in at 320 dpi gives 64 px. Unity reports
			// a dpi of 0 when unknown, which makes any movement count.
			float swipeMinDist = swipeMinInches * dpi;
			return new MouseSwipe (idSource, swipeMinDist);
		}

		#endregion
	}
}
