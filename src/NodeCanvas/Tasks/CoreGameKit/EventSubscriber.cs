/*
 * Condition that succeeds when a MessageDispatcher message with eventName is sent. It adds the
 * listener when enabled and removes it when disabled. Because OnCheck always returns false,
 * success comes only through YieldReturn from the callback.
 */
using UnityEngine;
using UnityEngine.Events;
using ParadoxNotion.Design;
using NodeCanvas.Framework;
using com.ootii.Messages;

namespace NodeCanvas.Tasks.CoreGameKit{
    [Category("Message Dispatcher")]
    public class EventSubscriber : ConditionTask {
        [RequiredField]
        public BBParameter<string> eventName;

        protected override string info {
            get { return "Receive Message '" + eventName.value + "'"; }
        }

        protected override void OnEnable() {
            // The name is read again in OnDisable; it must be the same value both times for the
            // listener to be removed.
            MessageDispatcher.AddListener(eventName.value, TriggerEvent);
        }

        protected override void OnDisable() {
            MessageDispatcher.RemoveListener(eventName.value, TriggerEvent);
        }

        protected override bool OnCheck() { return false; }

        /// <summary>
        /// Pushes a true result to the owning graph outside the normal check cycle.
        /// </summary>
        void TriggerEvent(IMessage msg) {
            YieldReturn(true);
        }

    }
}
