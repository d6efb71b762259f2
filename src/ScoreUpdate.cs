/*
 * Writes a score into a TextMeshPro label, either from a given int or from ScoreTracker's high
 * score.
 */
using System.Collections;
using System.Collections.Generic;
using DoozyUI;
using UnityEngine;
using TMPro;

public class ScoreUpdate : MonoBehaviour
{
    public TextMeshPro ownText;

    void OnEnable()
    {
    }

    IEnumerator SelfUpdate() {
        yield return new WaitForSeconds(2);
        ownText.text = ScoreTracker.Instance.GetCurrentHighScore() + (string.Empty);
    }

    public void UpdateValue(int value)
    {
        Debug.Log("updated value: " + value);
        // Appending an empty string converts the int to text, so 42 shows as "42".
        ownText.text = value + (string.Empty);
    }
}
