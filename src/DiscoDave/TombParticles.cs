/*
 * Each time the tomb is enabled, every candle is turned on. Then 1 to 7 random picks are turned
 * off, and repeated picks mean fewer candles may go dark.
 */
using UnityEngine;

namespace DiscoDave
{
	/// <summary>
	/// Controls ghost particles and candle lights
	/// </summary>
	public class TombParticles : MonoBehaviour
	{
		[SerializeField]
		private ParticleSystem[] _candlelights;

		private void OnEnable()
		{
			for (int i = 0; i < _candlelights.Length; i++)
			{
				_candlelights[i].gameObject.SetActive(true);
			}

			// The integer Range excludes its maximum, giving 1 to 7 picks.
			var picks = Random.Range(1, 8);
			for (int i = 0; i < picks; i++)
			{
				var index = Random.Range(0, _candlelights.Length);
				_candlelights[index].gameObject.SetActive(false);
			}
		}
	}
}
