/*
 * Takes the Text's current string on enable, clears it, and reveals it one character at a time
 * with random real-time pauses.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Controls short typewriter effect
/// </summary>
public class TypewriterEffect : MonoBehaviour
{
    /// <summary>
    /// Max wait time between characters in seconds
    /// </summary>
    [SerializeField]
    private float maxWaitBetweenChars = .4f;

    /// <summary>
    /// Min wait time between characters in seconds
    /// </summary>
    [SerializeField]
    private float minWaitBetweenChars = .1f;

    private Text textField;

    private string text;

    /// <summary>
    /// Called when enabled
    /// </summary>
    private void OnEnable()
    {
        textField = GetComponent<Text>();
        // Re-read on every enable, so it holds whatever the field shows at that moment.
        text = textField.text;

        StartCoroutine(TypeLetters());
    }

    /// <summary>
    /// Outputs letter one by one until typing is complete
    /// </summary>
    private IEnumerator TypeLetters()
    {
        textField.text = string.Empty;
        // Running to Length inclusive makes the last Substring the whole string; the first step
        // shows nothing.
        for (var i = 0; i < text.Length + 1; i++)
        {
            textField.text = text.Substring(0, i);

            var wait = Random.Range(minWaitBetweenChars, maxWaitBetweenChars);
            // Real-time waits keep typing going when timeScale is 0. Ten characters take 11 waits,
            // about 1.1–4.4 s with the defaults.
            yield return new WaitForSecondsRealtime(wait);
        }
    }
}
