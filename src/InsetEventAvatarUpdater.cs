/*
 * Picks which InsetDialogueAvatar the sibling InsetUIManager shows, based on the event config that
 * is active in the LevelManagerCustom. UpdateAvatarToUse first refreshes activeEventConfig from
 * the level manager. It then looks that config up in eventConfigs and assigns the avatar at the
 * same index.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(InsetUIManager))]
public class InsetEventAvatarUpdater : MonoBehaviour
{
    public EventConfig activeEventConfig;
    [SerializeField]
    private LevelManagerCustom levelManager;

    [Space(10)]
    [SerializeField]
    private List<EventConfig> eventConfigs;
    [SerializeField]
    private List<InsetDialogueAvatar> insetAvatars;

    InsetUIManager insetUIManager;

    public void UpdateActiveEventConfig()
    {
        if (levelManager == null)
        {
            // The scene search runs only while the field is null; the result is cached for later
            // calls.
            levelManager = FindObjectOfType<LevelManagerCustom>();
        }

        activeEventConfig = levelManager.activeConfig;
    }

    public void UpdateAvatarToUse()
    {
        UpdateActiveEventConfig();

        var insetUIManager = GetComponent<InsetUIManager>();

        // If either list is empty, avatarToUse keeps its current value.
        if (eventConfigs.Count <= 0) { return; }
        if (insetAvatars.Count <= 0) { return; }

        // Configs and avatars are paired by index, and only the first three pairs are checked. No
        // match leaves avatarToUse unchanged.
        int pairs = Mathf.Min(eventConfigs.Count, insetAvatars.Count);
        if (eventConfigs[0] == activeEventConfig)
        {
            insetUIManager.avatarToUse = insetAvatars[0];
        }
        else if (pairs > 1 && eventConfigs[1] == activeEventConfig)
        {
            insetUIManager.avatarToUse = insetAvatars[1];
        }
        else if (pairs > 2 && eventConfigs[2] == activeEventConfig)
        {
            insetUIManager.avatarToUse = insetAvatars[2];
        }
    }
}
