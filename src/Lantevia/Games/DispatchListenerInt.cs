/*
 * Forwards dispatcher messages of a configured type to a UnityEvent as an int, subscribing while
 * the component is enabled and unsubscribing when it is disabled.
 */
using UnityEngine;
using com.ootii.Messages;
using UnityEngine.Events;
namespace Lantevia.Games
{
    public class DispatchListenerInt : MonoBehaviour
    {
        [SerializeField]
        StringContainer messageType;
        [SerializeField]
        bool listenImmediately;
        public UnityEvents.I OnReceivedMessage;



        /// <summary>
        /// Data is unboxed straight to int, so a message with any other payload type throws
        /// InvalidCastException.
        /// </summary>
        void HandleMessage(IMessage message) { if(OnReceivedMessage != null) { OnReceivedMessage.Invoke((int)message.Data); } }
        void OnEnable()
        {
            MessageDispatcher.AddListener(messageType.Value, HandleMessage, listenImmediately);
        }
        void OnDisable()
        {
            MessageDispatcher.RemoveListener(messageType.Value, HandleMessage, listenImmediately);
        }
    }
}
