/*
 * Fills a menu banner with its title, an icon or icon caption and a click handler. Clicks on its
 * button first play the DiscoAudio button sound from the main camera and then pass the banner to
 * the stored callback.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace DiscoDave
{
    /// <summary>
    /// Represents a scroll item dispayed on windows that
    /// have horziontally scrollable item list
    /// </summary>
    public class StackableBanner : MonoBehaviour
    {
        /// <summary>
        /// Big text on the banner
        /// </summary>
        [SerializeField]
        private Text _text;

        /// <summary>
        /// Banner icon image
        /// </summary>
        [SerializeField]
        private Image _image;

        /// <summary>
        /// Small text over the icon
        /// </summary>
        [SerializeField]
        private Text _imageText;

        /// <summary>
        /// Button that resides in the middle of icon
        /// </summary>
        [SerializeField]
        private Button _button;

        /// <summary>
        /// Handler invoked when user clicks icon button
        /// </summary>
        private Action<StackableBanner> _callback = (arg) => { };

        /// <summary>
        /// Needs a main camera carrying DiscoAudio. Listeners run in the order added, so the sound
        /// plays before the callback.
        /// </summary>
        private void Awake()
        {
            var discoAudio = Camera.main.GetComponent<DiscoAudio>();
            _button.onClick.AddListener(discoAudio.PlayButtonSound);
            _button.onClick.AddListener(HandleButton);
        }

        /// <summary>
        /// Sets params at runtime. 
        /// Covers the case where part of elements are shared between banners
        /// </summary>
        public void SetParams(string text, Sprite icon, string iconText = null, Action<StackableBanner> callback = null)
        {
            _text.text = text;

            // With neither icon nor caption the whole button is hidden, and the callback is not
            // stored.
            if (icon == null && iconText == null)
            {
                _button.gameObject.SetActive(false);
                return;
            }

            _button.gameObject.SetActive(true);
            _image.sprite = icon;

            // A caption wins over the icon: the image is hidden even though its sprite was
            // assigned above.
            if (iconText != null)
            {
                _image.gameObject.SetActive(false);
                _imageText.gameObject.SetActive(true);
                _imageText.text = iconText;
            }
            else
            {
                _image.gameObject.SetActive(true);
                _imageText.gameObject.SetActive(false);
            }

            // A null callback keeps the previous one, which starts as a no-op, so repeated
            // SetParams calls without a callback keep the earlier handler.
            if (callback != null)
            {
                _callback = callback;
            }
        }

        /// <summary>
        /// Invokes callback on user click
        /// </summary>
        private void HandleButton()
        {
            _callback(this);
        }
    }
}
