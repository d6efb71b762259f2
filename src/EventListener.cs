/*
 * Relays a named MessageDispatcher message to a UnityEvent while the component is enabled.
 */
using com.ootii.Messages;
using UnityEngine;
using UnityEngine.Events;

public class EventListener : MonoBehaviour
{
    public string eventName = string.Empty;
    public UnityEvent OnReceivedMessage;

    void OnEnable()
    {
        MessageDispatcher.AddListener(eventName, OnEventCalled);
    }

    void OnDisable()
    {
        // Removal uses the current eventName, so it must match the name registered in OnEnable.
        MessageDispatcher.RemoveListener(eventName, OnEventCalled);
    }

    void OnEventCalled(IMessage msg)
    {
        OnReceivedMessage.Invoke();
    }
}
