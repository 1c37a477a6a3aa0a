/*
 * Shows the crowd object when its theme is activated and hides it when deactivated.
 */
using UnityEngine;

namespace DiscoDave
{
	/// <summary>
	/// Disco's crowd component
	/// </summary>
	public class Crowd : IEnvironmentComponent
	{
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
