/*
 * Pulses this object's Y scale with the music while keeping X and Z. Each update moves Y halfway
 * from its current value toward half the initial Y plus 25 times the mean spectrum.
 */
using UnityEngine;

namespace DiscoDave
{
	/// <summary>
	/// Changes local scale depending on spectrum levels
	/// </summary>
	public class Membrane : MonoBehaviour, ISpectrumVisual
	{
		private Transform _t;
		private Vector3 _initialScale;

		/// <summary>
		/// Whole spectrum average value
		/// </summary>
		private float _meanSpectrum;

		private void Awake()
		{
			_t = transform;

			_initialScale = _t.localScale;
		}

		/// <summary>
		/// Get average of spectrum levels, change local Y scale, lerps to next value
		/// </summary>
		public void UpdateVisuals(float[] spectrum)
		{
			_meanSpectrum = 0;
			for (int i = 0; i < spectrum.Length; i++)
			{
				_meanSpectrum += spectrum[i];
			}
			_meanSpectrum /= spectrum.Length;

			// For an initial Y of 1 and a mean of 0.01, the target is 0.5 + 0.25 = 0.75, so Y goes
			// from 1 to 0.875. The gap halves per call regardless of frame time.
			_t.localScale = new Vector3(_initialScale.x, (_t.localScale.y + _initialScale.y * 0.5f + _meanSpectrum * 25) / 2, _initialScale.z);
		}
	}
}
