// Stand-in for Unity's UnityEngine.Events: UnityEvent with 0 to 3 arguments and UnityAction.
// Listeners added from code (or by the host, in place of the inspector) are called in order.
using System;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEvent
    {
        UnityAction calls;

        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        UnityAction<T0> calls;

        public void AddListener(UnityAction<T0> call) => calls += call;
        public void Invoke(T0 arg0) => calls?.Invoke(arg0);
    }

    /// <summary>Only declared by the game's event types; nothing listens to or raises one.</summary>
    [Serializable]
    public class UnityEvent<T0, T1>
    {
    }

    [Serializable]
    public class UnityEvent<T0, T1, T2>
    {
    }
}
