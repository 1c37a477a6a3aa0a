/*
 * Takes the Text's current string on enable, clears it, and reveals it one character at a time
 * with random real-time pauses. Disabling it while typing puts the whole string back, so the next
 * enable types it in full again.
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

    private bool typing;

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
    /// Called when disabled; puts back the text that typing had not reached
    /// </summary>
    private void OnDisable()
    {
        if (typing)
        {
            textField.text = text;
        }
    }

    /// <summary>
    /// Outputs letter one by one until typing is complete
    /// </summary>
    private IEnumerator TypeLetters()
    {
        typing = true;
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
        typing = false;
    }
}
