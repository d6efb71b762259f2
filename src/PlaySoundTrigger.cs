/*
 * Exposes an Inspector-wired UnityEvent that Trigger fires on demand.
 */
using UnityEngine;
using UnityEngine.Events;

public class PlaySoundTrigger : MonoBehaviour
{
    public UnityEvent onTrigger;

    public void Trigger()
    {
        onTrigger.Invoke();
    }
}
