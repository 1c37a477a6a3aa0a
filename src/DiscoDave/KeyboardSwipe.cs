/*
 * Arrow keys pressed this frame become unit-direction swipes, each with a fresh id from the shared
 * IdSource. When several go down together, only the first in left, right, up, down order counts.
 */
using UnityEngine;

namespace DiscoDave
{
	/// <summary>
	/// Generates a swipe when certain keys are pressed
	/// </summary>
	public class KeyboardSwipe : ISwipeSource
	{
		private IdSource _idSource;

		public KeyboardSwipe(IdSource idSource)
		{
			_idSource = idSource;
		}

		public Swipe Update ()
		{
			var result = new Swipe();
			if(Input.GetKeyDown(KeyCode.LeftArrow)){
				result.Direction = Vector3.left;
				result.Id = _idSource.NextId();
			}else if(Input.GetKeyDown(KeyCode.RightArrow)){
				result.Direction = Vector3.right;
				result.Id = _idSource.NextId();
			}else if(Input.GetKeyDown(KeyCode.UpArrow)){
				result.Direction = Vector3.up;
				result.Id = _idSource.NextId();
			}else if(Input.GetKeyDown(KeyCode.DownArrow)){
				result.Direction = Vector3.down;
				result.Id = _idSource.NextId();
			}
			
			// A frame without an arrow press leaves Direction zero, so it returns no swipe and
			// takes no id.
			result.HasValue= result.Direction != Vector3.zero;
			return result;
		}
	}
}
