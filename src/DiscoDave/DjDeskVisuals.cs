/*
 * Drives the emission colour of the DJ desk light material. SetColor applies a colour directly,
 * and Highlight flashes from near-white back to the last set colour over 0.4 s of unscaled time,
 * shaped by _burstCurve.
 */
using System.Collections;
using UnityEngine;

namespace DiscoDave
{
    /// <summary>
    /// Reacts on necessary events; sets/controls glows of beat tiles, beat texts
    /// </summary>
    public class DjDeskVisuals : MonoBehaviour, IColorableVisual
    {
        private const string EMISSION_COLOR_ID = "_Emission";

        [SerializeField]
        private Material _deskLightMaterial;

        [SerializeField]
        private AnimationCurve _burstCurve;

        private Color _color;
        private Color _toColor = Color.black;


        /// <summary>
        /// Sets color of beat tile glows 
        /// </summary>
        public void SetColor(Color color)
        {
            // The highlight coroutine writes the material directly, so _color stays the last set
            // colour, and every highlight, overlapping ones included, ends on it.
            _color = color;
            // Changes the referenced material itself, so every renderer sharing it changes.
            _deskLightMaterial.SetColor(EMISSION_COLOR_ID, color);
        }

        /// <summary>
        /// Starts highlight coroutine
        /// </summary>
        public void Highlight()
        {
            // Each call starts another coroutine, and overlapping ones all write the colour every
            // frame.
            StartCoroutine(HighlightCoroutine());
        }

        /// <summary>
        /// Controls current color lerping to highlight color
        /// </summary>
        IEnumerator HighlightCoroutine()
        {
            var fromColor = new Color(1, 1, 1, 0.8f);
            // Target copied at start so that SetColor calls during the loop do not move it.
            _toColor = _color;

            var burstTime = 0.4f;
            var t = 0f;

            while (t < 1f)
            {
                // Unscaled time keeps the flash running when timeScale is 0. The clamp makes the
                // last frame evaluate the curve at exactly 1.
                t = Mathf.Clamp01(t + Time.unscaledDeltaTime / burstTime);

                var newC = Color.Lerp(fromColor, _toColor, _burstCurve.Evaluate(t));
                _deskLightMaterial.SetColor(EMISSION_COLOR_ID, newC);

                yield return null;
            }
        }
    }
}
