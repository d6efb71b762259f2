// Stand-in for Unity's Component, Behaviour and MonoBehaviour: the lifecycle messages (Awake,
// OnEnable, Start, Update, OnDisable, OnDestroy, ...) found by name on the most derived class that
// declares them, coroutines and Invoke timers run by EngineLoop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public string tag => gameObject.tag;

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
    }

    public class Behaviour : Component
    {
        internal bool on = true, awoken, running, started, ending;

        /// <summary>Each change runs OnEnable or OnDisable while the object is active.</summary>
        public bool enabled
        {
            get => on;
            set
            {
                if (on != value)
                {
                    on = value;
                    Sync();
                }
            }
        }

        /// <summary>Brings the messages up to date: a first Awake, then OnEnable or OnDisable.</summary>
        internal void Sync()
        {
            if ((object)gameObject == null || dead)
            {
                return;
            }
            bool active = !ending && gameObject.activeInHierarchy;
            if (!active)
            {
                (this as MonoBehaviour)?.StopAllCoroutines();
            }
            else if (!awoken)
            {
                awoken = true;
                Messages.Call(this, "Awake");
                active = !ending && gameObject.activeInHierarchy;
            }
            bool live = active && on && awoken;
            if (live != running)
            {
                running = live;
                Messages.Call(this, live ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs at once up to its first yield; EngineLoop resumes it.</summary>
        public Coroutine StartCoroutine(IEnumerator routine) => Begin(routine, null);

        /// <summary>Starts the coroutine method of that name (private or not); StopCoroutine(name) stops it.</summary>
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo m = Messages.Find(GetType(), methodName, null);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return Begin((IEnumerator)m.Invoke(this, null), methodName);
        }

        Coroutine Begin(IEnumerator routine, string methodName)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine, methodName);
            EngineLoop.coroutines.Add(c);
            c.Resume();
            return c;
        }

        public void StopCoroutine(string methodName) => Stop(c => c.method == methodName);
        public void StopAllCoroutines() => Stop(c => true);

        void Stop(Predicate<Coroutine> which)
        {
            foreach (Coroutine c in EngineLoop.coroutines)
            {
                if (ReferenceEquals(c.owner, this) && which(c))
                {
                    c.done = true;
                }
            }
        }

        /// <summary>Calls the method of that name after <paramref name="time"/> seconds of scaled time.</summary>
        public void Invoke(string methodName, float time)
        {
            EngineLoop.timers.Add(new EngineLoop.Timer { owner = this, name = methodName, due = Time.now + time });
        }
    }

    /// <summary>Finds and calls messages by name, as Unity does.</summary>
    static class Messages
    {
        static readonly Dictionary<(Type, string), MethodInfo> cache = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// On the most derived class that declares it (private or not): a method of that name with
        /// no parameter, or with one that takes <paramref name="arg"/>.
        /// </summary>
        internal static MethodInfo Find(Type type, string name, object arg)
        {
            if (arg == null && cache.TryGetValue((type, name), out MethodInfo known))
            {
                return known;
            }
            MethodInfo found = null;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (m.Name == name && !m.ContainsGenericParameters && (ps.Length == 0 || ps.Length == 1
                        && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))))
                    {
                        found = m;
                        break;
                    }
                }
            }
            if (arg == null)
            {
                cache[(type, name)] = found;
            }
            return found;
        }

        /// <summary>
        /// Calls the message on a MonoBehaviour; false if it has none. An exception is logged, as Unity
        /// does.
        /// </summary>
        internal static bool Call(Component target, string name, object arg = null)
        {
            MethodInfo m = target is MonoBehaviour ? Find(target.GetType(), name, arg) : null;
            if (m == null)
            {
                return false;
            }
            try
            {
                m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            return true;
        }
    }
}
