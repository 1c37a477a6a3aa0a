/*
 * Each frame reads 64 spectrum bins from channel 0 of the main camera's AudioSource with a
 * Blackman–Harris window, and hands the same array to every ISpectrumVisual found under this
 * object. It also forwards colour changes and highlights to the IColorableVisual children.
 * Activating it registers it with the scene's Board.
 */
using UnityEngine;

namespace DiscoDave
{
    public class SpectrumProcessor : IEnvironmentComponent
    {
        /// <summary>
        /// All spectral values
        /// </summary>
        private float[] _spectrum;

        /// <summary>
        /// Main audio source
        /// </summary>
        private AudioSource _source;

        /// <summary>
        /// Visuals that depend on single signal
        /// </summary>
        private ISpectrumVisual[] _spectrumVisuals;

        /// <summary>
        /// Visuals that depend on color
        /// </summary>
        private IColorableVisual[] _colorableVisuals;

        private void Start()
        {
            // GetSpectrumData needs a power-of-two size, and 64 is the smallest it accepts.
            _spectrum = new float[64];

            _source = Camera.main.GetComponent<AudioSource>();

            // Children are collected once in Start; GetComponentsInChildren skips inactive ones,
            // and later additions are not seen.
            _spectrumVisuals = GetComponentsInChildren<ISpectrumVisual>();
            _colorableVisuals = GetComponentsInChildren<IColorableVisual>();
        }

        /// <summary>
        /// Updates visual on every frame
        /// </summary>
        private void Update()
        {
            // The same array is overwritten every frame, so visuals must not keep it between
            // calls.
            _source.GetSpectrumData(_spectrum, 0, FFTWindow.BlackmanHarris);

            for (var i = 0; i < _spectrumVisuals.Length; i++)
            {
                _spectrumVisuals[i].UpdateVisuals(_spectrum);
            }
        }

        /// <summary>
        /// Passes color to all visual components
        /// </summary>
        public void SetColor(Color color)
        {
            for (var i = 0; i < _colorableVisuals.Length; i++)
            {
                _colorableVisuals[i].SetColor(color);
            }
        }

        /// <summary>
        /// Invokes highligh for all visual components
        /// </summary>
        public void HighlightVisuals()
        {
            for (var i = 0; i < _colorableVisuals.Length; i++)
            {
                _colorableVisuals[i].Highlight();
            }
        }

        public override void Activate()
        {
            gameObject.SetActive(true);
            // Searches the scene on each activation and needs a Board to be present.
            FindObjectOfType<Board>().SetSpectrumProcessor(this);
        }

        public override void Deactivate()
        {
            gameObject.SetActive(false);
        }
    }
}
