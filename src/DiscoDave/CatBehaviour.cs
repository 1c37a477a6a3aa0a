/*
 * Turns the head toward the Player-tagged collider that last entered this object's trigger, and
 * stops tracking when a Player-tagged collider leaves.
 */
using UnityEngine;

namespace DiscoDave
{
    /// <summary>
    /// Controls cat's head orientation; tracks objects with player tag
    /// </summary>
    public class CatBehaviour : MonoBehaviour
    {
        /// <summary>
        /// Cat's target (player)
        /// </summary>
        private Transform _target;

        [SerializeField]
        private Transform _head;

        private void OnTriggerEnter(Collider other)
        {
            if (other.CompareTag("Player"))
            {
                _target = other.transform;
            }
        }
        /// <summary>
        /// Any player leaving clears the target, even if another player is still inside.
        /// </summary>
        private void OnTriggerExit(Collider other)
        {
            if (other.CompareTag("Player"))
            {
                _target = null;
            }
        }

        /// <summary>
        /// With no target the head keeps its last orientation.
        /// </summary>
        private void Update()
        {
            if (_target != null)
            {
                _head.LookAt(_target);
            }
        }
    }
}
