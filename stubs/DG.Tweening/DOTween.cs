// Stand-in for DOTween (DG.Tweening): float and alpha tweens through getter/setter delegates, and
// sequences of tweens, callbacks and intervals, with loops, eases, auto-kill, pause and restart.
// Tweens start playing when made and run in scaled time, ticked by a hidden runner GameObject's
// Update (made again when found destroyed). The engine loop's reset kills every tween.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);
    public delegate void TweenCallback();

    /// <summary>OutQuad is the ease a tween has until SetEase.</summary>
    public enum Ease { Linear, OutQuad, OutCirc }

    public static class DOTween
    {
        static readonly List<Tween> playing = new List<Tween>();
        static GameObject runner;

        static DOTween() { EngineLoop.Resetting += playing.Clear; }

        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Add(new Tweener { get = getter, set = setter, endValue = endValue, duration = duration });
        }

        /// <summary>Tweens only the alpha of the colour; the rest is read afresh on each step.</summary>
        public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
        {
            DOSetter<float> set = v =>
            {
                Color c = getter();
                c.a = v;
                setter(c);
            };
            return Add(new Tweener { get = () => getter().a, set = set, endValue = endValue, duration = duration });
        }

        public static Sequence Sequence() => Add(new Sequence());

        static T Add<T>(T t) where T : Tween
        {
            if (runner == null)
            {
                runner = new GameObject("[DOTween]");
                runner.AddComponent<TweenRunner>();
                UnityEngine.Object.DontDestroyOnLoad(runner);
            }
            playing.Add(t);
            return t;
        }

        /// <summary>A tween put into a sequence is played by the sequence.</summary>
        internal static void Adopt(Tween t) => playing.Remove(t);

        internal static void Tick(float deltaTime)
        {
            foreach (Tween t in playing.ToArray())
            {
                t.Advance(deltaTime);
            }
            playing.RemoveAll(t => t.killed);
        }

        class TweenRunner : MonoBehaviour
        {
            void Update() { Tick(Time.deltaTime); }
        }
    }

    public abstract class Tween
    {
        /// <summary>Length of one loop, in seconds.</summary>
        internal float duration;
        /// <summary>Loops to play.</summary>
        internal int loops = 1;
        internal bool autoKill = true, isPlaying = true, complete, killed;
        internal TweenCallback onComplete;
        float pos;
        int loop;

        internal void Advance(float dt)
        {
            if (!isPlaying || complete || killed)
            {
                return;
            }
            int total = Math.Max(loops, 1);
            float left = dt;
            while (true)
            {
                float end = Math.Min(duration, pos + left);
                left -= end - pos;
                Render(pos = end);
                if (pos < duration)
                {
                    return;
                }
                if (++loop >= total)
                {
                    complete = true;
                    onComplete?.Invoke();
                    killed = autoKill;
                    return;
                }
                pos = 0f;
                Rewind();
                if (left <= 0f)
                {
                    return;
                }
            }
        }

        /// <summary>Back to the start of the first loop, then plays; a killed tween stays killed.</summary>
        public void Restart(bool includeDelay = true)
        {
            if (killed)
            {
                return;
            }
            pos = 0f;
            loop = 0;
            complete = false;
            isPlaying = true;
            Rewind();
            Render(0f);
        }

        /// <summary>Plays the loop up to <paramref name="to"/> seconds into it.</summary>
        internal abstract void Render(float to);

        internal virtual void Rewind() { }
    }

    public class Tweener : Tween
    {
        internal DOGetter<float> get;
        internal DOSetter<float> set;
        internal float endValue, startValue;
        internal bool started;
        internal Ease ease = Ease.OutQuad;

        /// <summary>The start value is read when the tween first plays.</summary>
        internal override void Render(float to)
        {
            if (!started)
            {
                startValue = get();
                started = true;
            }
            float t = duration <= 0f ? 1f : Mathf.Clamp01(to / duration);
            switch (ease)
            {
                case Ease.OutQuad: t = t * (2f - t); break;
                case Ease.OutCirc: t = Mathf.Sqrt(1f - (t - 1f) * (t - 1f)); break;
            }
            set(startValue + (endValue - startValue) * t);
        }
    }

    public sealed class Sequence : Tween
    {
        /// <summary>A tween or a callback, at a time in the loop; done once played in this loop.</summary>
        class Item
        {
            public float at;
            public Tween tween;
            public TweenCallback callback;
            public bool done;
        }

        readonly List<Item> items = new List<Item>();

        /// <summary>Adds the tween (one loop of it) at the end.</summary>
        public Sequence Append(Tween t)
        {
            DOTween.Adopt(t);
            items.Add(new Item { at = duration, tween = t });
            duration += t.duration;
            return this;
        }

        public Sequence AppendCallback(TweenCallback callback)
        {
            items.Add(new Item { at = duration, callback = callback });
            return this;
        }

        public Sequence AppendInterval(float interval)
        {
            duration += interval;
            return this;
        }

        /// <summary>Each callback and tween runs once its time is reached, callbacks once a loop.</summary>
        internal override void Render(float to)
        {
            foreach (Item i in items)
            {
                if (i.done || to < i.at)
                {
                    continue;
                }
                if (i.callback != null)
                {
                    i.callback();
                }
                else
                {
                    i.tween.Render(Math.Min(i.tween.duration, to - i.at));
                }
                i.done = i.callback != null || to >= i.at + i.tween.duration;
            }
        }

        internal override void Rewind()
        {
            foreach (Item i in items)
            {
                i.done = false;
            }
        }
    }

    public static class TweenExtensions
    {
        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        /// <summary>When false, a completed tween stays so that it can be restarted.</summary>
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion = true) where T : Tween
        {
            t.autoKill = autoKillOnCompletion;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tweener
        {
            t.ease = ease;
            return t;
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            t.isPlaying = false;
            return t;
        }
    }
}
