/*
 * NodeCanvas action tasks that send ootii MessageDispatcher messages named by eventName and end
 * successfully in the same call. The plain task sends only the name. The generic task adds a
 * blackboard value and the list task a blackboard list, while the last two address GameObjects
 * with an int parameter. Each info string shows the message name in the editor.
 */
using UnityEngine;
using NodeCanvas.Framework;
using com.ootii.Messages;
using ParadoxNotion.Design;
using Messages = DarkTonic.CoreGameKit.Messages;

namespace NodeCanvas.Tasks.CoreGameKit
{
    [Category("Message Dispatcher")]
    public class EventDispatcher : ActionTask
    {
        [RequiredField]
        public BBParameter<string> eventName;

        protected override string info
        {
            get { return "Send Message '" + eventName.value + "'"; }
        }

        protected override void OnExecute()
        {
            MessageDispatcher.SendMessage(eventName.value, 0f);
            EndAction(true);
        }
    }


    [Category("Message Dispatcher")]
    public class EventDispatcher<T> : ActionTask
    {
        [RequiredField]
        public BBParameter<string> eventName;
        public BBParameter<T> param;

        protected override string info
        {
            get { return "Send Message '" + eventName.value + "'"; }
        }

        protected override void OnExecute()
        {
            // The task itself is passed as the sender, with param.value as the message data.
            MessageDispatcher.SendMessage(this, eventName.value, param.value, 0f);
            EndAction(true);
        }
    }

    [Category("Message Dispatcher")]
    public class EventDispatcherList<T> : ActionTask
    {
        [RequiredField]
        public BBParameter<string> eventName;
        [BlackboardOnly]
        public BBParameter<System.Collections.Generic.List<T>> listToSend;

        protected override string info
        {
            get { return "Send Message '" + eventName.value + "'"; }
        }

        protected override void OnExecute()
        {
            // The whole list travels as the data of a single message.
            MessageDispatcher.SendMessage(this, eventName.value, listToSend.value, 0f);
            EndAction(true);
        }
    }

    [Category("Message Dispatcher")]
    public class EventDispatcherInList : ActionTask
    {
        [RequiredField]
        public BBParameter<string> eventName;
        [RequiredField]
        public BBParameter<int> param;
        /// <summary>
        /// Starts as an empty list, so the loop has no targets until something is bound.
        /// </summary>
        [BlackboardOnly]
        public BBParameter<System.Collections.Generic.List<GameObject>> listToSendTo = new System.Collections.Generic.List<GameObject>();

        private System.Collections.Generic.List<GameObject> ListToSendTo
        {
            get { return listToSendTo.value; }
        }

        protected override string info
        {
            get { return "Send Message '" + eventName.value + "'"; }
        }

        protected override void OnExecute()
        {
            // One message goes to each GameObject in the list, all carrying the same int; an empty
            // list sends nothing but still ends successfully.
            for (int i = 0; i < ListToSendTo.Count; i++)
            {
                MessageDispatcher.SendMessage(this, ListToSendTo[i], eventName.value, param.value, 0f);
            }
            EndAction(true);
        }
    }

    [Category("Message Dispatcher")]
    public class EventDispatcherToObject : ActionTask
    {
        [RequiredField]
        public BBParameter<string> eventName;
        public BBParameter<int> param;
        [BlackboardOnly]
        public BBParameter<GameObject> objectToSendTo;
        public BBParameter<bool> withParameters = false;

        private GameObject ObjectToSendTo
        {
            get { return objectToSendTo.value; }
        }

        protected override string info
        {
            get { return "Send Message '" + eventName.value + "'"; }
        }

        protected override void OnExecute()
        {
            // With withParameters false the message carries 0 and param is ignored; otherwise it
            // carries param.value.
            if (!withParameters.value) {
                MessageDispatcher.SendMessage(this, ObjectToSendTo, eventName.value, 0, 0f);
            }
            else {
                MessageDispatcher.SendMessage(this, ObjectToSendTo, eventName.value, param.value, 0f);
            }
            EndAction(true);
        }
    }
}
