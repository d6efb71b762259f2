// Stand-in for Unity's player loop, Time and coroutine yield instructions. EngineLoop is stand-in
// only: the host calls Step(seconds) to run one frame and Reset() between scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Timer> timers = new List<Timer>();

        /// <summary>Raised at the end of Reset; stand-ins with static state clear it here.</summary>
        public static event Action Resetting;

        /// <summary>An Invoke waiting for its time.</summary>
        internal sealed class Timer
        {
            internal MonoBehaviour owner;
            internal string name;
            internal double due;
        }

        /// <summary>
        /// One frame: Time and Input advance, FixedUpdate and the 2D bodies, Start (once, before the
        /// first Update), Update, coroutines, Invoke timers, then WaitForEndOfFrame.
        /// </summary>
        public static void Step(float seconds)
        {
            Time.Advance(seconds);
            Input.NextFrame();
            Send("FixedUpdate");
            Physics2D.Simulate();
            for (List<MonoBehaviour> todo; (todo = Behaviours().FindAll(b => b.running && !b.started)).Count > 0;)
            {
                foreach (MonoBehaviour b in todo)
                {
                    if (b.running && !b.started)
                    {
                        b.started = true;
                        Messages.Call(b, "Start");
                    }
                }
            }
            Send("Update");
            Resume(false);
            foreach (Timer t in timers.ToArray())
            {
                if (t.owner.dead)
                {
                    timers.Remove(t);
                }
                else if (Time.now >= t.due && timers.Remove(t))
                {
                    Messages.Call(t.owner, t.name);
                }
            }
            Resume(true);
        }

        /// <summary>Steps of 1/60 s until <paramref name="seconds"/> have passed.</summary>
        public static void Run(float seconds)
        {
            const float step = 1f / 60f;
            for (int n = (int)Math.Ceiling(seconds / step - 1e-4); n > 0; n--)
            {
                Step(step);
            }
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.running && b.started)
                {
                    Messages.Call(b, message);
                }
            }
        }

        internal static List<MonoBehaviour> Behaviours()
        {
            var all = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour m && !m.dead)
                    {
                        all.Add(m);
                    }
                }
            }
            return all;
        }

        static void Resume(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.Ready(endOfFrame))
                {
                    c.Resume();
                }
            }
            coroutines.RemoveAll(c => c.done);
        }

        /// <summary>
        /// Destroys every object, stops coroutines and timers, resets Time, Input, PlayerPrefs, Screen,
        /// Application, Resources and the scene name, then raises Resetting.
        /// </summary>
        public static void Reset()
        {
            // Objects made while others are destroyed are destroyed too (a few rounds at most).
            for (int round = 0; objects.Count > 0; round++)
            {
                foreach (GameObject go in objects.ToArray())
                {
                    if (round < 3)
                    {
                        Object.Destroy(go);
                    }
                    else
                    {
                        objects.Remove(go);
                        go.dead = true;
                    }
                }
            }
            kept.Clear();
            coroutines.Clear();
            timers.Clear();
            Time.Clear();
            Input.Clear();
            PlayerPrefs.DeleteAll();
            Screen.width = 1080;
            Application.Clear();
            Resources.Clear();
            SceneManager.Clear();
            Resetting?.Invoke();
        }
    }

    public static class Time
    {
        internal static double now;

        /// <summary>Scaled seconds since the start.</summary>
        public static float time => (float)now;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float fixedDeltaTime => 0.02f;
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }

        internal static void Advance(float seconds)
        {
            deltaTime = seconds * timeScale;
            unscaledDeltaTime = seconds;
            now += deltaTime;
            frameCount++;
        }

        internal static void Clear()
        {
            now = 0;
            deltaTime = unscaledDeltaTime = 0f;
            timeScale = 1f;
            frameCount = 0;
        }
    }

    /// <summary>Waits this many seconds of scaled time.</summary>
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>Resumes at the end of the frame, after coroutines and timers.</summary>
    public sealed class WaitForEndOfFrame
    {
    }

    /// <summary>A coroutine that yields one waits while keepWaiting is true.</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;

        public virtual void Reset()
        {
        }
    }

    /// <summary>A running coroutine: a stack of iterators (a yielded IEnumerator runs nested).</summary>
    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly string method;
        internal bool done;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object wait;
        int frame;
        double until;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            this.owner = owner;
            this.method = method;
            stack.Push(routine);
        }

        /// <summary>WaitForSeconds: when its time has come; null, a number or anything else: the next frame.</summary>
        internal bool Ready(bool endOfFrame)
        {
            return !done && wait is WaitForEndOfFrame == endOfFrame && (endOfFrame || Time.frameCount > frame) && Time.now >= until;
        }

        internal void Resume()
        {
            while (!done)
            {
                if (stack.Count == 0)
                {
                    done = true;
                    return;
                }
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    done = true;
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                wait = top.Current;
                frame = Time.frameCount;
                until = Time.now + ((wait as WaitForSeconds)?.seconds ?? 0f);
                return;
            }
        }
    }
}
