// Stand-in for ootii's message dispatcher (com.ootii.Messages): messages by type name to every
// listener of that type, at once for a delay of 0, else after the delay in scaled time (a hidden
// runner counts it down each frame).
using System.Collections.Generic;
using UnityEngine;

namespace com.ootii.Messages
{
    public delegate void MessageHandler(IMessage message);

    public interface IMessage
    {
        string Type { get; }
        object Sender { get; }
        object Recipient { get; }
        object Data { get; }
    }

    public class Message : IMessage
    {
        public string Type { get; set; }
        public object Sender { get; set; }
        public object Recipient { get; set; }
        public object Data { get; set; }
        /// <summary>Seconds left before delivery.</summary>
        public float Delay { get; set; }
    }

    public static class MessageDispatcher
    {
        static readonly Dictionary<string, List<MessageHandler>> listeners = new Dictionary<string, List<MessageHandler>>();
        static readonly List<Message> queued = new List<Message>();
        static Runner runner;

        static MessageDispatcher()
        {
            EngineLoop.Resetting += () =>
            {
                listeners.Clear();
                queued.Clear();
            };
        }

        /// <summary>
        /// Adds a listener for a type. Listeners always join at once (delivery walks a copy), so
        /// <paramref name="immediate"/> changes nothing here.
        /// </summary>
        public static void AddListener(string type, MessageHandler handler, bool immediate = false)
        {
            if (!listeners.TryGetValue(type ?? "", out List<MessageHandler> list))
                listeners[type ?? ""] = list = new List<MessageHandler>();
            list.Add(handler);
        }

        public static void RemoveListener(string type, MessageHandler handler, bool immediate = false)
        {
            if (listeners.TryGetValue(type ?? "", out List<MessageHandler> list))
                list.Remove(handler);
        }

        public static void SendMessage(string type, float delay)
        {
            Send(new Message { Type = type }, delay);
        }

        public static void SendMessage(object sender, string type, object data, float delay)
        {
            Send(new Message { Sender = sender, Type = type, Data = data }, delay);
        }

        /// <summary>Goes to every listener of the type too; they can read the Recipient.</summary>
        public static void SendMessage(object sender, object recipient, string type, object data, float delay)
        {
            Send(new Message { Sender = sender, Recipient = recipient, Type = type, Data = data }, delay);
        }

        static void Send(Message message, float delay)
        {
            if (delay <= 0f)
            {
                Deliver(message);
                return;
            }
            message.Delay = delay;
            queued.Add(message);
            if (runner == null)
                runner = new GameObject("MessageDispatcher").AddComponent<Runner>();
        }

        static void Deliver(Message message)
        {
            if (!listeners.TryGetValue(message.Type ?? "", out List<MessageHandler> list))
                return;
            foreach (MessageHandler handler in list.ToArray())
                if (list.Contains(handler))
                    handler(message);
        }

        class Runner : MonoBehaviour
        {
            void Update()
            {
                foreach (Message message in queued.ToArray())
                {
                    message.Delay -= Time.deltaTime;
                    if (message.Delay <= 0f && queued.Remove(message))
                        Deliver(message);
                }
            }
        }
    }
}
