/*
 * Copies the inset and speech-bubble timings from the assigned GameConfig into these public fields
 * once, at Start. If no config is assigned, it logs an error and keeps the inspector values.
 */
using UnityEngine;
using DoozyUI;

public class InsetDataLoader : MonoBehaviour {

    [Space(10)]
    [SerializeField]
    private GameConfig gameConfig;
    public float insetDuration = 1f;
    public float insetDelay = 0.5f;
    public float speechBubbleDuration = 3f;
    public float speechBubbleDelay = 0.5f;

    // Use this for initialization
    void Start() {
        LoadDataFromConfig();
    }

    /// <summary>
    /// Loads the data from the configuration.
    /// </summary>
    private void LoadDataFromConfig() {
        if (gameConfig == null) {
            Debug.LogError("Please assign a game config");
            return;
        }

        // Once a config is assigned, all four inspector values are overwritten at Start.
        insetDuration = gameConfig.InsetDuration;
        insetDelay = gameConfig.InsetDelay;
        speechBubbleDuration = gameConfig.SpeechBubbleDuration;
        speechBubbleDelay = gameConfig.SpeechBubbleDelay;
    }
}
