// Stand-in for NodeCanvas's task framework (NodeCanvas.Framework): actions, conditions and
// blackboard parameters as the game's tasks use them. No graphs or blackboards exist here: the host
// plays the graph with ActionTask.Execute/Stop and ConditionTask.Enable/Check/Disable.
using System.Collections.Generic;
using UnityEngine;

namespace NodeCanvas.Framework
{
    /// <summary>
    /// A task's value slot. The host fills it by assignment (implicit from T). Giving two tasks the
    /// same instance makes it a shared blackboard variable.
    /// </summary>
    public class BBParameter<T>
    {
        public T value;

        public BBParameter() { }
        public BBParameter(T value) { this.value = value; }

        public static implicit operator BBParameter<T>(T value) { return new BBParameter<T>(value); }

        public override string ToString() { return value == null ? "null" : value.ToString(); }
    }

    /// <summary>
    /// An action of a graph. Execute() starts it (OnExecute); while it runs, every frame of the engine
    /// loop calls OnUpdate, until EndAction or Stop(), each of which calls OnStop once.
    /// </summary>
    public abstract class ActionTask
    {
        /// <summary>True from Execute until EndAction or Stop.</summary>
        public bool IsRunning { get; private set; }
        /// <summary>The outcome EndAction gave; null while running, if stopped, or never run.</summary>
        public bool? Result { get; private set; }

        protected virtual string info { get { return GetType().Name; } }

        /// <summary>
        /// Starts the action: returns null while it keeps running (the loop then ticks it), else its
        /// outcome. Does nothing while it already runs.
        /// </summary>
        public bool? Execute()
        {
            if (IsRunning)
                return null;
            IsRunning = true;
            Result = null;
            OnExecute();
            if (IsRunning)
                TaskRunner.Add(this);
            return Result;
        }

        /// <summary>Interrupts a running action (OnStop); it has no outcome.</summary>
        public void Stop()
        {
            if (!IsRunning)
                return;
            IsRunning = false;
            OnStop();
        }

        protected void EndAction(bool success = true)
        {
            if (!IsRunning)
                return;
            IsRunning = false;
            Result = success;
            OnStop();
        }

        internal void Tick()
        {
            if (IsRunning)
                OnUpdate();
        }

        protected virtual void OnExecute() { }
        protected virtual void OnUpdate() { }
        protected virtual void OnStop() { }
    }

    /// <summary>
    /// A condition of a graph. Enable() (OnEnable) while its state is active, Check() each frame,
    /// Disable() (OnDisable) on leaving. A YieldReturn(v) since the last Check is that Check's answer;
    /// otherwise Check asks OnCheck.
    /// </summary>
    public abstract class ConditionTask
    {
        bool? yielded;
        bool enabled;

        protected virtual string info { get { return GetType().Name; } }

        public void Enable()
        {
            if (enabled)
                return;
            enabled = true;
            yielded = null;
            OnEnable();
        }

        public void Disable()
        {
            if (!enabled)
                return;
            enabled = false;
            OnDisable();
        }

        public bool Check()
        {
            bool? y = yielded;
            yielded = null;
            return y ?? OnCheck();
        }

        /// <summary>Gives the answer of the next Check (e.g. from a message handler).</summary>
        protected void YieldReturn(bool value) { yielded = value; }

        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
        protected virtual bool OnCheck() { return true; }
    }

    /// <summary>Hidden runner: ticks the running actions once a frame.</summary>
    internal class TaskRunner : MonoBehaviour
    {
        static readonly List<ActionTask> running = new List<ActionTask>();
        static TaskRunner instance;

        static TaskRunner() { EngineLoop.Resetting += running.Clear; }

        internal static void Add(ActionTask task)
        {
            if (!running.Contains(task))
                running.Add(task);
            if (instance == null)
                instance = new GameObject("NodeCanvas Tasks").AddComponent<TaskRunner>();
        }

        void Update()
        {
            foreach (ActionTask task in running.ToArray())
                task.Tick();
            running.RemoveAll(t => !t.IsRunning);
        }
    }
}
