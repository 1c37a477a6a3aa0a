/*
 * Attaches a 3D character model under this object in a fixed local pose for menu previews, and
 * recolours it through Character.ChangeColor according to availability.
 */
using UnityEngine;

namespace DiscoDave
{
    /// <summary>
    /// Prepares 3D character model for usage on scrollable menus
    /// </summary>
    public class UICharacterWrapper : MonoBehaviour
    {
        private GameObject _character;

        /// <summary>
        /// Local offset and Euler angles applied to the model in Init.
        /// </summary>
        private Vector3 _localPosition = new Vector3(0, -0.5f, 0);
        private Vector3 _localRotation = new Vector3(15, 140, 350);

        /// <summary>
        /// Sets 3d model; shows it; adjusts for UI rendering
        /// </summary>
        public void Init(GameObject character)
        {
            _character = character;

            _character.transform.parent = gameObject.transform;
            _character.transform.localPosition = _localPosition;
            _character.transform.localRotation = Quaternion.Euler(_localRotation);
        }

        /// <summary>
        /// Toggles character reaction dependent on whether it's chosen or not
        /// </summary>
        public void SetAvailable(bool available)
        {
            // Maps the flag to a CharacterColor by ordinal, with false as 0 and true as 1. Init
            // must run first, since _character is set there.
            var index = available ? 1 : 0;
            Character.CharacterColor characterColor = (Character.CharacterColor)index;
            Character.ChangeColor(_character, characterColor);
        }
    }
}
