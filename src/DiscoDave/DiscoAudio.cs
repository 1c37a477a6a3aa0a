/*
 * Plays the game's audio through the AudioSource beside it on the main camera: the menu music, the
 * main music loop chosen by the environment's theme, and one-shot button and prize sounds. Music can
 * be paused and resumed where it stopped.
 */
using UnityEngine;

namespace DiscoDave
{
    /// <summary>
    /// Music and sound effects
    /// </summary>
    [RequireComponent(typeof(AudioSource))]
    public class DiscoAudio : MonoBehaviour
    {
        [SerializeField]
        private AudioClip _menuMusic;

        [SerializeField]
        private AudioClip _buttonSound;

        [SerializeField]
        private AudioClip _winPrizeSound;

        /// <summary>
        /// Loop of the current theme, set by DiscoEnvironment
        /// </summary>
        private AudioClip _mainMusic;
        private GameTheme _theme;

        /// <summary>
        /// Looked up on each use, because Main plays music from its own Awake.
        /// </summary>
        private AudioSource Source
        {
            get { return GetComponent<AudioSource>(); }
        }

        public void PlayMenuMusic()
        {
            PlayLoop(_menuMusic);
        }

        public void SetMainMusic(AudioClip musicLoop, GameTheme theme)
        {
            _mainMusic = musicLoop;
            _theme = theme;
        }

        public void PlayMainMusic()
        {
            PlayLoop(_mainMusic);
        }

        public void PlayButtonSound()
        {
            Source.PlayOneShot(_buttonSound);
        }

        public void PlayWinPrize()
        {
            Source.PlayOneShot(_winPrizeSound);
        }

        public void PauseMusic(bool pause)
        {
            if (pause)
            {
                Source.Pause();
            }
            else
            {
                Source.UnPause();
            }
        }

        /// <summary>
        /// Keeps playing a loop that is already on, so a menu change doesn't restart the music.
        /// </summary>
        private void PlayLoop(AudioClip clip)
        {
            var source = Source;
            if (source.clip == clip && source.isPlaying)
            {
                return;
            }
            source.clip = clip;
            source.loop = true;
            source.Play();
        }
    }
}
