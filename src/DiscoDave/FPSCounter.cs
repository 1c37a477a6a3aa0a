/*
 * Debug frame counter: while its object is active it writes the frames per second, averaged over
 * each half second of real time, to its Text. ToggleCounter shows or hides it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DiscoDave
{
    /// <summary>
    /// Shows frames per second
    /// </summary>
    public class FPSCounter : MonoBehaviour
    {
        private const float INTERVAL = 0.5f;

        [SerializeField]
        private Text _text;

        private int _frames;
        private float _elapsed;

        public void ToggleCounter()
        {
            gameObject.SetActive(!gameObject.activeSelf);
        }

        private void Update()
        {
            _frames++;
            _elapsed += Time.unscaledDeltaTime;
            if (_elapsed >= INTERVAL)
            {
                _text.text = Mathf.RoundToInt(_frames / _elapsed) + " FPS";
                _frames = 0;
                _elapsed = 0;
            }
        }
    }
}
