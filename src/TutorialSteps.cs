/*
 * Editor-created asset holding an array of tutorial steps.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "TutorialSteps")]
public class TutorialSteps : ScriptableObject
{
    public TutorialStep[] steps;
}
