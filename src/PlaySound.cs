/*
 * Action that plays a MasterAudio sound once with the configured volume, pitch and delay, and ends
 * without waiting for the sound.
 */
using UnityEngine;
using UnityEngine.Events;
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using DarkTonic.MasterAudio;

[Category("MasterAudio")]
public class PlaySound : ActionTask
{
    [RequiredField]
    public string soundName = string.Empty;
    public float volume;
    public float pitch;
    public float delaySoundTime;
    protected override void OnExecute()
    {
        // Fire-and-forget: a nonzero delaySoundTime delays only the sound, not the task's
        // completion.
        MasterAudio.PlaySoundAndForget(soundName, volume, pitch, delaySoundTime);
        EndAction();
    }

}
