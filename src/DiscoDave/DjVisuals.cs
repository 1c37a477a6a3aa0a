/*
 * Makes the DJ react to the music. Each spectrum update averages the bins, treats averages below
 * _cutoff as silence, eases the head forward and spins the hand about Y in proportion, and eases
 * both back toward their Awake pose when quiet.
 */
using UnityEngine;

namespace DiscoDave
{
    /// <summary>
    /// Affects DJ body parts depending on spectrum levels
    /// </summary>
    public class DjVisuals : MonoBehaviour, ISpectrumVisual
    {
        /// <summary>
        /// Scale factors applied to the mean: 10 units of head offset and 1000° of hand spin per
        /// unit.
        /// </summary>
        private const float HEAD_BOB_INTENSITY = 10f;
        private const float HAND_ROT_ANGLE = 1000f;

        [SerializeField]
        private Transform _head;

        [SerializeField]
        private Transform _hand;

        /// <summary>
        /// Level of spectrum that causes DJ to react
        /// </summary>
        [SerializeField]
        private float _cutoff;

        private float _meanSpectrum;

        private Vector3 _initialHeadPos;
        private Quaternion _initialHandRot;

        private void Awake()
        {
            _initialHeadPos = _head.localPosition;
            _initialHandRot = _hand.localRotation;
        }

        /// <summary>
        /// Gets average desired band, modifies head position; modifies handle rotation
        /// </summary>
        public void UpdateVisuals(float[] spectrum)
        {
            _meanSpectrum = 0;
            for (var i = 0; i < spectrum.Length; i++)
            {
                _meanSpectrum += spectrum[i];
            }
            // Plain average of all bins; an empty array gives 0/0, which is NaN.
            _meanSpectrum /= spectrum.Length;

            if (_meanSpectrum < _cutoff)
                _meanSpectrum = 0;

            if (_head != null)
            {
                // The offset runs along the head's forward direction mapped through its
                // world-to-local matrix, for example a mean of 0.01 gives 0.1 units. The factor
                // 15·deltaTime closes about 25% of the gap per frame at 60 fps.
                _head.localPosition = Vector3.Lerp(_head.localPosition,
                    _initialHeadPos + HEAD_BOB_INTENSITY * _meanSpectrum * _head.worldToLocalMatrix.MultiplyVector(_head.forward),
                    10 * 1.5f * Time.deltaTime);
            }

            if (_hand != null)
            {
                // A mean of 0.01 gives 10° about Y, applied before the initial rotation.
                _hand.localRotation = Quaternion.Lerp(_hand.localRotation, Quaternion.Euler(0, HAND_ROT_ANGLE * _meanSpectrum, 0) * _initialHandRot, 10 * 1.5f * Time.deltaTime);
            }
        }
    }
}
