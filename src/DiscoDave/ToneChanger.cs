/*
 * Cycles the hue of every registered material over time, so the floor and the crowd change tone
 * together. Environment components add their materials while active and remove them when hidden.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DiscoDave
{
    /// <summary>
    /// Shifts the colour tone of registered materials
    /// </summary>
    public class ToneChanger : MonoBehaviour
    {
        /// <summary>
        /// Seconds for one full turn of the hue circle
        /// </summary>
        [SerializeField]
        private float _cycleSeconds = 10f;

        private List<Material> _materials = new List<Material>();

        public void AddMaterials(Material[] materials)
        {
            _materials.AddRange(materials);
        }

        public void RemoveMaterials(Material[] materials)
        {
            foreach (var material in materials)
            {
                _materials.Remove(material);
            }
        }

        private void Update()
        {
            var tone = Color.HSVToRGB(Mathf.Repeat(Time.time / _cycleSeconds, 1f), 0.5f, 1f);
            foreach (var material in _materials)
            {
                material.color = tone;
            }
        }
    }
}
