/*
 * Bundles one dialogue entry's text, voice-over sound group, Spine skeleton and animator
 * controller for inspector editing.
 */
using UnityEngine;
using Spine.Unity;


[System.Serializable]
public struct DialogueAvatarData
{
    [TextArea(4, 10)]
    public string dialogue;
    [Header("If blank use BM_Alondra")]
    public string VO_soundGroup;
    public SkeletonDataAsset skeletonDataAsset;
    public RuntimeAnimatorController animController;
}
