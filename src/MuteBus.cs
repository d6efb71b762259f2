/*
 * Action that mutes the MasterAudio bus named in busName and ends at once; the editor requires
 * busName to be set.
 */
using UnityEngine;
using UnityEngine.Events;
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using DarkTonic.MasterAudio;

[Category("MasterAudio")]
public class MuteBus : ActionTask
{
    [RequiredField]
    public string busName = string.Empty;

    protected override void OnExecute()
    {
        MasterAudio.MuteBus(busName);
        EndAction();
    }

}
