/*
 * Message-driven condition like EventSubscriber, except each received message's Data is stored as
 * a List<T> in a blackboard parameter before the task reports success. Listening starts on enable
 * and stops on disable.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using com.ootii.Messages;

namespace NodeCanvas.Tasks.CoreGameKit{
    [Category("Message Dispatcher")]
    public class EventSubscriberList<T> : ConditionTask {
        [RequiredField]
        public BBParameter<string> eventName;
        public BBParameter<List<T>> listToSave;

        protected override string info {
            get { return "Receive Message '" + eventName.value + "'"; }
        }

        protected override void OnEnable() {
            // Registration uses the current eventName value; OnDisable must see the same value for
            // removal to match.
            MessageDispatcher.AddListener(eventName.value, TriggerEvent);
        }

        protected override void OnDisable() {
            MessageDispatcher.RemoveListener(eventName.value, TriggerEvent);
        }

        protected override bool OnCheck() { return false; }

        void TriggerEvent(IMessage msg) {
            // The cast throws InvalidCastException when Data is another type, and null Data stores
            // null. The blackboard then holds the sender's list reference.
            listToSave.value = (List<T>)msg.Data;
            YieldReturn(true);
        }

    }
}
