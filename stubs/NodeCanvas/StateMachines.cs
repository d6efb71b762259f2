// Stand-in for NodeCanvas's state machine owner (NodeCanvas.StateMachines): no graph runs here; the
// events sent to it are kept and announced, so a host playing the graph can read or react to them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace NodeCanvas.StateMachines
{
    public class FSMOwner : MonoBehaviour
    {
        /// <summary>Every event sent, oldest first.</summary>
        public List<string> ReceivedEvents = new List<string>();
        /// <summary>Raised for each event sent.</summary>
        public event Action<string> EventReceived;

        public void SendEvent(string eventName)
        {
            ReceivedEvents.Add(eventName);
            EventReceived?.Invoke(eventName);
        }
    }
}
