/*
 * Shows the disco ball object when its theme is activated and hides it when deactivated.
 */
using UnityEngine;

namespace DiscoDave
{
	/// <summary>
	/// Rotating disco ball component
	/// </summary>
	public class DiscoBall : IEnvironmentComponent
	{
		/// <summary>
		/// Ball model
		/// </summary>
		private Transform _ball;

		public override void Activate()
		{
			gameObject.SetActive(true);
		}

		public override void Deactivate()
		{
			gameObject.SetActive(false);
		}
	}
}
