/*
 * Forwards this object's enable and disable events to two UnityEvents set up in the inspector.
 */
using UnityEngine;
using UnityEngine.Events;

public class OnEnableAction : MonoBehaviour
{
    public UnityEvent Enable,Disable;
    private void OnEnable()
    {
        Enable.Invoke();
    }

    private void OnDisable()
    {
        Disable.Invoke();
    }
}
