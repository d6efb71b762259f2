/*
 * Shows and hides a DoozyUI inset element named by elementName, filling it from avatarToUse's
 * dialogue data first. The three Show methods differ only in which entry they pick: a given index,
 * a random entry, or a random entry followed by a timed hide. HideInset hides the element and then
 * raises OnInsetHidden. avatarToUse must be set before any Show call.
 */
using UnityEngine;
using TMPro;
using DoozyUI;
using MoreMountains.InfiniteRunnerEngine;
using UnityEngine.Events;

public class InsetUIManager : MonoBehaviour {

    [SerializeField]
    [Space(10)]
    private SFXTriggerBasic sfxTrigger;
    [SerializeField]
    private TextMeshProUGUI text;
    [SerializeField]
    private Animator animator;
    [SerializeField]
    private Spine.Unity.SkeletonAnimator skeletonAnimator;

    [Space(10)]
    [SerializeField]
    private UnityEvent OnInsetHidden;

    [Space(10)]
    [SerializeField]
    private string elementName = "UI_Inset";
    public InsetDialogueAvatar avatarToUse;

    /// <summary>
    /// The first ShowInsetRandomDialogue call uses entry 0, or the default entry when the list is
    /// empty. Later calls pick a random entry.
    /// </summary>
    private bool isFirst = true;

    public void ShowInsetWithDialogue(int index)
    {
        UpdateUIToAvatarInfo(avatarToUse.GetDialogueIndex(index));
        ShowInset();
    }

    public void ShowInsetRandomDialogue()
    {
        if (isFirst)
        {
            UpdateUIToAvatarInfo(avatarToUse.GetDialogueIndex(0));
            isFirst = false;
        }
        else
        {
            UpdateUIToAvatarInfo(avatarToUse.GetRandomDialogueData());
        }
        ShowInset();
    }

    public void ShowInsetForNSeconds(float sec)
    {
        UpdateUIToAvatarInfo(avatarToUse.GetRandomDialogueData());
        ShowInset();
        // Invoke looks the method up by name, so renaming HideInset also requires changing this
        // string.
        Invoke("HideInset", sec);
    }

    public void ShowInset()
    {
        UIManager.ShowUiElement(elementName);
    }

    public void HideInset()
    {
        UIManager.HideUiElement(elementName);

        if (OnInsetHidden != null)
        {
            OnInsetHidden.Invoke();
        }
    }

    private void UpdateUIToAvatarInfo(DialogueAvatarData data)
    {
        text.text = data.dialogue;
        sfxTrigger.soundGroup = data.VO_soundGroup;
        animator.runtimeAnimatorController = data.animController;
        skeletonAnimator.skeletonDataAsset = data.skeletonDataAsset;
        // Clears the newly assigned skeleton asset's cached data and re-initialises the skeleton
        // animator with it, so the previous avatar's skeleton is not kept.
        skeletonAnimator.skeletonDataAsset.Clear();
        skeletonAnimator.Initialize(true);
        animator.SetTrigger("Reset");
    }
}
