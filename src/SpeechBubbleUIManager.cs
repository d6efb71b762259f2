/*
 * Sets the speech bubble text for the active event. OnUIInsetShown refreshes activeEventConfig
 * from LevelManagerCustom and then shows the matching message.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class SpeechBubbleUIManager : MonoBehaviour
{
    public EventConfig activeEventConfig;
    [SerializeField]
    private LevelManagerCustom levelManager;

    [Space(10)]
    [SerializeField]
    private List<EventConfig> eventConfigs;
    [SerializeField]
    private List<string> eventMessages;

    [Space(10)]
    [SerializeField]
    private TextMeshProUGUI text;

    public void UpdateEventInfo()
    {
        if (levelManager == null)
        {
            levelManager = FindObjectOfType<LevelManagerCustom>();
        }
        activeEventConfig = levelManager.activeConfig;
    }

    public void UpdateElementText(string msg)
    {
        text.text = msg;
    }


    /// <summary>
    /// Function to be called when the UI inset is shown;
    /// updates the text for the active event
    /// </summary>
    public void OnUIInsetShown()
    {
        UpdateEventInfo();

        if (eventConfigs.Count <= 0) { return; }
        
        // Only the first config is compared. Its message comes from eventMessages[0], so that list
        // needs an entry. Any other active config leaves the text unchanged.
        if (activeEventConfig == eventConfigs[0])
        {
            UpdateElementText(eventMessages[0]);
        }
    }
}
