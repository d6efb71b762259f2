/*
 * Sends messages with no payload, using either the type held by the configured StringContainer or
 * a type the caller passes.
 */
using UnityEngine;
using com.ootii.Messages;
namespace Lantevia.Games
{
    public class DispatchSender : MonoBehaviour
    {
        [SerializeField]
        StringContainer messageType;
        public void Send()
        {
            MessageDispatcher.SendMessage(messageType.Value, 0f);
        }

        public void Send(string messageType)
        {
            MessageDispatcher.SendMessage(messageType, 0f);
        }
    }
}
