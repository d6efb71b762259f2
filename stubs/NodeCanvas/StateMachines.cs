// Stand-in for NodeCanvas's state machine owner (NodeCanvas.StateMachines): no graph runs here; the
// events sent to it are kept, so a host playing the graph can read them.
using System.Collections.Generic;
using UnityEngine;

namespace NodeCanvas.StateMachines
{
    public class FSMOwner : MonoBehaviour
    {
        /// <summary>Every event sent, oldest first.</summary>
        public List<string> ReceivedEvents = new List<string>();

        public void SendEvent(string eventName)
        {
            ReceivedEvents.Add(eventName);
        }
    }
}
