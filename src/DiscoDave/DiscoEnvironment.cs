/*
 * Maps each GameTheme to a configured set of environment components and a music loop. Setting
 * GameTheme to a different value deactivates the previous theme's components, activates the new
 * theme's, and hands the loop and theme to DiscoAudio on the main camera. Setting the current
 * value again does nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DiscoDave
{
    /// <summary>
    /// Controls environment components
    /// </summary>
    public class DiscoEnvironment : MonoBehaviour
    {
        /// <summary>
        /// Set of components per level
        /// </summary>
        [Serializable]
        public class EnvironmentConfig
        {
            /// <summary>
            /// Theme that selects this config; the setter uses the first matching entry.
            /// </summary>
            public GameTheme Theme;
            public AudioClip MusicLoop;
            /// <summary>
            /// Components switched on together for the theme, in array order.
            /// </summary>
            public IEnvironmentComponent[] Components;
        }

        /// <summary>
        /// Environment type that gets enabled
        /// </summary>
        private GameTheme _currentTheme;

        /// <summary>
        /// Enabled components of current theme
        /// </summary>
        private List<IEnvironmentComponent> _currentComponents;


        [SerializeField]
        private EnvironmentConfig[] _configs;

        /// <summary>
        /// Starting at None means the first assignment of any other theme runs the full switch.
        /// </summary>
        public DiscoEnvironment()
        {
            _currentTheme = GameTheme.None;
            _currentComponents = new List<IEnvironmentComponent>();
        }

        /// <summary>
        /// Gets/sets new environment, deactivates previous components; activates new ones; 
        /// chooses music theme
        /// </summary>
        public GameTheme GameTheme
        {
            get
            {
                return _currentTheme;
            }

            set
            {
                if (_currentTheme != value)
                {
                    _currentTheme = value;

                    // Deactivation comes before activation, so a component listed in both themes
                    // ends up active.
                    foreach (var component in _currentComponents)
                    {
                        component.Deactivate();
                    }
                    _currentComponents.Clear();

                    // Every theme assigned needs a config. Without one, config is null and the
                    // loop below throws after the old components were already deactivated.
                    var config = _configs.FirstOrDefault((x) => x.Theme == _currentTheme);

                    foreach (var component in config.Components)
                    {
                        _currentComponents.Add(component);
                        component.Activate();
                    }

                    Camera.main.GetComponent<DiscoAudio>().SetMainMusic(config.MusicLoop, _currentTheme);
                }
            }
        }
    }
}
