/*
 * Converts screen swipes into one of four board directions, at most once per swipe id. The swipe
 * direction is rotated about the Z axis by the board tilt, then snapped to its larger component:
 * horizontal becomes ±X (right), vertical becomes ±Z (forward).
 */
using UnityEngine;

namespace DiscoDave
{
	public class BoardSwipeSource
	{
		private BoardSwipe EMPTY;
		private Swipe _lastConsumedSwipe;

		private float _boardTilt;

		public BoardSwipeSource (float boardTilt)
		{
			_boardTilt = boardTilt;

			EMPTY = new BoardSwipe();
		}

		public BoardSwipe Update(Swipe swipe)
		{
			// A swipe repeating the last consumed Id yields EMPTY. MouseSwipe reports the same Id
			// on every frame the button is held, so one drag gives one board move.
			if(swipe.HasValue && swipe.Id != _lastConsumedSwipe.Id){
				_lastConsumedSwipe = swipe;

				var dir = swipe.Direction;
				var tilted = Quaternion.Euler(0, 0, _boardTilt) * dir;

				var result = new BoardSwipe();
				result.HasValue = true;

				// Ties go to the vertical branch, and Mathf.Sign returns 1 for zero.
				if(Mathf.Abs(tilted.x) > Mathf.Abs(tilted.y)){
					result.Direction =
						Mathf.Sign(tilted.x) * Vector3.right;
				}else{
					result.Direction =
						Mathf.Sign(tilted.y) * Vector3.forward;
				}
				return result;
			}

			return EMPTY;
		}
	}
}
