// Stand-in for Unity's GameObject: joins the scene when made; active state, tag and layer; its
// components (Awake/OnEnable when it is active, as Unity's lifecycle says); SendMessage,
// BroadcastMessage and the scene-wide Find (active objects only).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool dying;

        public GameObject(string name)
        {
            this.name = name;
            transform = (Transform)Attach(typeof(Transform));
            EngineLoop.objects.Add(this);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool activeSelf { get; internal set; } = true;

        /// <summary>Active itself and every parent up to the root.</summary>
        public bool activeInHierarchy
        {
            get
            {
                Transform p = transform.parentT;
                return !dying && !dead && activeSelf && ((object)p == null || p.gameObject.activeInHierarchy);
            }
        }

        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>Runs OnEnable/OnDisable (and a first Awake) on this object and its children as their state changes.</summary>
        public void SetActive(bool value)
        {
            if (activeSelf != value && !dead)
            {
                activeSelf = value;
                Sync(this);
            }
        }

        internal static void Sync(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                (c as Behaviour)?.Sync();
            }
            foreach (Transform t in go.transform.children.ToArray())
            {
                Sync(t.gameObject);
            }
        }

        /// <summary>Runs OnDisable and OnDestroy through the tree, then marks it destroyed.</summary>
        internal static void Kill(GameObject go)
        {
            go.dying = true;
            foreach (Component c in go.components.ToArray())
            {
                if (c is Behaviour b)
                {
                    b.ending = true;
                    b.Sync();
                    if (b.awoken)
                    {
                        Messages.Call(b, "OnDestroy");
                    }
                }
                c.dead = true;
            }
            foreach (Transform t in go.transform.children.ToArray())
            {
                Kill(t.gameObject);
            }
            EngineLoop.objects.Remove(go);
            EngineLoop.kept.Remove(go);
            go.dead = true;
        }

        /// <summary>Adds a component without running any of its messages.</summary>
        internal Component Attach(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        /// <summary>On an active object, Awake then OnEnable at once; otherwise when it becomes active.</summary>
        public T AddComponent<T>() where T : Component
        {
            Component c = Attach(typeof(T));
            (c as Behaviour)?.Sync();
            return (T)c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (!c.dead && c is T t)
                {
                    return t;
                }
            }
            return default;
        }

        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default;
        }

        /// <summary>This active object's and its active children's, depth first.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            Collect(this, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components)
            {
                if (c is T t)
                {
                    found.Add(t);
                }
            }
            foreach (Transform child in go.transform.children)
            {
                Collect(child.gameObject, found);
            }
        }

        /// <summary>
        /// Calls the method on every MonoBehaviour of this active object that has it, with the value
        /// if the method takes one.
        /// </summary>
        public void SendMessage(string methodName, object value = null) => Send(methodName, value, false);

        /// <summary>As SendMessage, on this object and its active children.</summary>
        public void BroadcastMessage(string methodName) => Send(methodName, null, true);

        /// <summary>Logs an error when nothing received it, as Unity does.</summary>
        void Send(string methodName, object value, bool children)
        {
            if (Deliver(methodName, value, children) == 0)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver on " + name + "!");
            }
        }

        int Deliver(string methodName, object value, bool children)
        {
            int n = 0;
            if (activeInHierarchy)
            {
                foreach (Component c in components.ToArray())
                {
                    n += !c.dead && Messages.Call(c, methodName, value) ? 1 : 0;
                }
                foreach (Transform t in children ? transform.children.ToArray() : new Transform[0])
                {
                    n += t.gameObject.Deliver(methodName, value, true);
                }
            }
            return n;
        }

        /// <summary>The first active object of that name.</summary>
        public static GameObject Find(string name)
        {
            return EngineLoop.objects.Find(g => g.activeInHierarchy && g.name == name);
        }
    }
}
