/*
 * While enabled, every 0.5 s it picks four random keys and starts a press animation on each.
 * Disabling stops every coroutine and returns all keys to the 270° X rest rotation.
 */
using System.Collections;
using UnityEngine;

namespace DiscoDave
{
    /// <summary>
    /// Plays random animation on keys
    /// </summary>
    public class GhostPiano : MonoBehaviour
    {
        [SerializeField]
        private AnimationCurve _keystrokeCurve;

        [SerializeField]
        private GameObject[] _keys;

        private void OnEnable()
        {
            StartCoroutine(PlayRandomKeys(0.5f));
        }
        private void OnDisable()
        {
            // StopAllCoroutines can leave keys mid-press, which is why the loop below resets them.
            StopAllCoroutines();

            for (int i = 0; i < _keys.Length; i++)
            {
                _keys[i].transform.localRotation = Quaternion.Euler(270, 0, 0);
            }
        }

        private IEnumerator PlayRandomKeys(float timeSpan)
        {
            while (true)
            {
                // Keys are picked with repeats, so one key can get two presses writing its
                // rotation at once.
                var picks = 4;
                for (int j = 0; j < picks; j++)
                {
                    var index = Random.Range(0, _keys.Length);
                    StartCoroutine(PlayKey(_keys[index], timeSpan));
                }
                yield return new WaitForSeconds(timeSpan);
            }
        }

        private IEnumerator PlayKey(GameObject target, float timeSpan)
        {
            var t = 0f;
            while (t < 1)
            {
                // The curve value times 5° about X is layered on the rest rotation.
                Quaternion tileRotation = Quaternion.Euler(_keystrokeCurve.Evaluate(t) * 5, 0, 0);
                target.transform.localRotation = tileRotation * Quaternion.Euler(270, 0, 0);

                // With a timeSpan of 0.5 a press lasts about 0.5 s, the same as the spawn
                // interval.
                t += Time.deltaTime / timeSpan;
                yield return new WaitForEndOfFrame();
            }
            // Sets the exact rest pose after the last eased frame.
            target.transform.localRotation = Quaternion.Euler(270, 0, 0);
        }
    }
}
