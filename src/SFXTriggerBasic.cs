using DarkTonic.MasterAudio;
using UnityEngine;

/// <summary>
/// Plays soundGroup when an animation event calls Trigger, e.g. when the inset dialogue appears.
/// </summary>
public class SFXTriggerBasic : MonoBehaviour
{
    public string soundGroup;

    public void Trigger()
    {
        MasterAudio.PlaySoundAndForget(soundGroup);
    }
}
