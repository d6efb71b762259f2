using System.Collections.Generic;
using UnityEngine;
using MoreMountains.InfiniteRunnerEngine;
using MoreMountains.Tools;
using System.Linq;

[CreateAssetMenu(menuName = "InsetDialogueAvatar")]
public class InsetDialogueAvatar : ScriptableObject
{
    /// <summary>
    /// This field hides Object.name. Reads through an InsetDialogueAvatar reference get this value,
    /// not the asset's name.
    /// </summary>
    public string name;

    [Space(10)]
    public List<DialogueAvatarData> dialogues;

    [SerializeField]
    [Space(10)]
    private DialogueAvatarData defaultDAD;

    /// <summary>
    /// Returns the data at the defined position
    /// If index is invalid, will return the default data
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public DialogueAvatarData GetDialogueIndex(int index) {
        // Negative and past-the-end indexes both fall back to defaultDAD.
        if (index < 0 || dialogues.Count <= index) {
            return defaultDAD;
        } else {
            return dialogues[index];
        }
    }
    /// <summary>
    /// Returns a random data from the list of dialogues
    /// </summary>
    /// <returns></returns>
    public DialogueAvatarData GetRandomDialogueData() {
        // A copy is shuffled so the list order that GetDialogueIndex relies on stays intact. An
        // empty list yields defaultDAD.
        List<DialogueAvatarData> tempDialogues = new List<DialogueAvatarData>();

        tempDialogues.Clear();
        tempDialogues.AddRange(dialogues);
        tempDialogues.Shuffle();
        var dialogueToReturn = defaultDAD;
        if (tempDialogues.Count > 0)
        {
            dialogueToReturn = tempDialogues[0];
        }

        return dialogueToReturn;
    }
}
