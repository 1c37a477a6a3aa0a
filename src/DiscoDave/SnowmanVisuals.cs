/*
 * Works like the DJ visuals, but it pushes the head backward, rolls the left hand about Z and the
 * right hand about X, and eases both hands toward the identity rotation rather than a captured
 * pose.
 */
using UnityEngine;

namespace DiscoDave
{
	/// <summary>
	/// Moves head and hands depending on spectrum levels
	/// </summary>
	public class SnowmanVisuals : MonoBehaviour, ISpectrumVisual
	{
		private const float HEAD_BOB_INTENSITY = 10f;
		/// <summary>
		/// 5000° per unit of mean, so a mean of 0.01 turns the hands 50°.
		/// </summary>
		private const float HAND_ROT_ANGLE = 5000f;

		[SerializeField]
		private float _cutoff;


		[SerializeField]
		private Transform _head;

		[SerializeField]
		private Transform _handL;

		[SerializeField]
		private Transform _handR;

		/// <summary>
		/// Whole spectrum average value
		/// </summary>
		private float _meanSpectrum;

		private Vector3 _initialHeadPos;

		private void Awake()
		{
			_initialHeadPos = _head.localPosition;
		}

		/// <summary>
		/// Gets same handler spectrum levels and applies head bobbing and hands rotation
		/// </summary>
		public void UpdateVisuals(float[] spectrum)
		{
			_meanSpectrum = 0;
			for (var i = 0; i < spectrum.Length; i++)
			{
				_meanSpectrum += spectrum[i];
			}
			_meanSpectrum /= spectrum.Length;
			// Averages below the cutoff count as silence, so the parts ease back to rest.
			if (_meanSpectrum < _cutoff)
				_meanSpectrum = 0;

			if (_head != null)
			{
				_head.localPosition = Vector3.Lerp(_head.localPosition, _initialHeadPos + HEAD_BOB_INTENSITY * _meanSpectrum * _head.worldToLocalMatrix.MultiplyVector(-_head.forward), 10 * 1.5f * Time.deltaTime);
			}
			if (_handL != null)
			{
				// The factor 15·deltaTime closes about 25% of the gap per frame at 60 fps.
				_handL.localRotation = Quaternion.Lerp(_handL.localRotation, Quaternion.Euler(0, 0, -HAND_ROT_ANGLE * _meanSpectrum), 10 * 1.5f * Time.deltaTime);
			}
			if (_handR != null)
			{
				_handR.localRotation = Quaternion.Lerp(_handR.localRotation, Quaternion.Euler(-HAND_ROT_ANGLE * _meanSpectrum, 0, 0), 10 * 1.5f * Time.deltaTime);
			}
		}
	}
}
