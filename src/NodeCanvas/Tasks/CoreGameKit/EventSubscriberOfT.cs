/*
 * Generic message condition: when a message with eventName arrives, its Data is cast to T and
 * written to a blackboard variable, and the task yields true. Listening is tied to the task's
 * enable and disable.
 */
using UnityEngine;
using UnityEngine.Events;
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using com.ootii.Messages;

namespace NodeCanvas.Tasks.CoreGameKit{
    [Category("Message Dispatcher")]
    public class EventSubscriber<T> : ConditionTask {
        [RequiredField]
        public BBParameter<string> eventName;
        /// <summary>
        /// Must be bound to a blackboard variable, which receives each message's payload.
        /// </summary>
        [BlackboardOnly]
        public BBParameter<T> param;

        protected override string info {
            get { return "Receive Message '" + eventName.value + "'"; }
        }

        protected override void OnEnable() {
            MessageDispatcher.AddListener(eventName.value, TriggerEvent);
        }

        protected override void OnDisable() {
            MessageDispatcher.RemoveListener(eventName.value, TriggerEvent);
        }

        protected override bool OnCheck() { return false; }

        void TriggerEvent(IMessage msg) {
            // For a value type T, null Data throws NullReferenceException on unboxing, and a
            // mismatched type throws InvalidCastException.
            param.value = (T)msg.Data;
            YieldReturn(true);
        }

    }
}
