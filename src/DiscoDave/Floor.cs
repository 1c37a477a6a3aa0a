/*
 * Registers the floor renderer's material with the assigned ToneChanger while its theme is active,
 * and shows or hides the floor with it.
 */
using UnityEngine;

namespace DiscoDave
{
    /// <summary>
    /// Disco floor environment component
    /// </summary>
    public class Floor : IEnvironmentComponent
    {
        [SerializeField]
        private ToneChanger _toneChanger;

        public override void Activate()
        {
            // Renderer.material returns the same per-renderer instance on later accesses, so Add
            // and Remove receive the same object.
            _toneChanger.AddMaterials(new Material[] {
            GetComponent<Renderer>().material
        });

            gameObject.SetActive(true);
        }

        public override void Deactivate()
        {
            // Unregisters before hiding, so tone changes stop reaching the floor.
            _toneChanger.RemoveMaterials(new Material[] {
            GetComponent<Renderer>().material
        });
            gameObject.SetActive(false);
        }
    }
}
