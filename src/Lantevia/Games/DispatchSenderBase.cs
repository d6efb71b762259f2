/*
 * Generic sender that passes a typed value along with this component as the sender; it is
 * abstract, so only closed subclasses like the bool, int and array senders are attached.
 */
using UnityEngine;
using com.ootii.Messages;
namespace Lantevia.Games
{
    public abstract class DispatchSenderBase<T> : MonoBehaviour
    {
        [SerializeField]
        StringContainer messageType;

        public void Send(T value)
        {
            MessageDispatcher.SendMessage(this, messageType.Value, value, 0f);
        }

        public void Send(string messageType, T value)
        {
            MessageDispatcher.SendMessage(this, messageType, value, 0f);
        }
    }
}
