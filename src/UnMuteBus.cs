using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using ParadoxNotion.Design;
using NodeCanvas.Framework;

using DarkTonic.MasterAudio;

[Category("MasterAudio")]
public class UnMuteBus : ActionTask
{
    [RequiredField]
    public string busName = string.Empty;

    protected override void OnExecute()
    {
        // The bus stays muted only when a persisted mixer setting exists and says muted. With no
        // persisted setting the bus is always unmuted.
        if (PersistentAudioSettings.MixerMuted == null) {
            //meaning it's not coming from persistent settings so can unmute the bus regardless of setting
            MasterAudio.UnmuteBus(busName);
        } else if (!PersistentAudioSettings.MixerMuted.Value) {
            // it IS coming from the persistent settings and it is currently unmuted.
            MasterAudio.UnmuteBus(busName);
        }

        EndAction();
    }

}
