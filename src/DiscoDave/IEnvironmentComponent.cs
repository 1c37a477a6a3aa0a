using UnityEngine;

namespace DiscoDave
{
    /// <summary>
    /// Contains component info
    /// </summary>
    public abstract class IEnvironmentComponent : MonoBehaviour
    {
        /// <summary>
        /// Turns on required triggers and objects
        /// </summary>
        public abstract void Activate();

        /// <summary>
        /// Turns off required triggers and objects
        /// </summary>
        public abstract void Deactivate();
    }
}
