// Stand-in for UnityEngine.Object and ScriptableObject: names, Destroy (at once), Instantiate (a deep
// copy whose references into the copied hierarchy point at the copy, as Unity's), the scene-wide Find
// functions (active objects only), and Unity's rule that a destroyed object equals null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        string objName = string.Empty;
        internal bool dead;

        public string name
        {
            get => this is Component c && (object)c.gameObject != null ? c.gameObject.name : objName;
            set
            {
                if (this is Component c && (object)c.gameObject != null)
                {
                    c.gameObject.name = value;
                }
                else
                {
                    objName = value;
                }
            }
        }

        static bool Alive(Object o) => (object)o != null && !o.dead;

        public static bool operator ==(Object a, Object b)
        {
            return Alive(a) && Alive(b) ? ReferenceEquals(a, b) : Alive(a) == Alive(b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object o) => o is Object u ? this == u : o == null && !Alive(this);
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name + " (" + GetType().FullName + ")";

        /// <summary>
        /// A GameObject (the only kind the game destroys), at once: OnDisable and OnDestroy run, and
        /// it leaves the scene.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go && Alive(go))
            {
                GameObject.Kill(go);
                go.transform.Attach(null);
            }
        }

        /// <summary>Keeps a root GameObject (the only kind passed here) when a scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            if (target is GameObject go)
            {
                EngineLoop.kept.Add(go);
            }
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            Object[] all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return Array.ConvertAll(FindObjectsOfType(typeof(T)), o => (T)o);
        }

        /// <summary>Components of the active objects, in the order the objects joined the scene.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (GameObject go in EngineLoop.objects.ToArray())
            {
                if (go.activeInHierarchy)
                {
                    found.AddRange(go.components.FindAll(c => !c.dead && type.IsInstanceOfType(c)));
                }
            }
            return found.ToArray();
        }

        /// <summary>
        /// A deep copy of the GameObject or component's object with its children and components,
        /// active, at the original's world position; its Awake and OnEnable run after the fields
        /// are copied.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

        /// <summary>Under <paramref name="parent"/> (if not null), at the original's local position.</summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            if (!Alive(original))
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject src = original as GameObject ?? (original as Component).gameObject;
            var pairs = new List<(Component, Component)>();
            GameObject copy = Build(src, null, map, pairs);
            copy.name = src.name + "(Clone)";
            foreach (var (from, to) in pairs)
            {
                CopyFields(from, to, map);
                if (from is Behaviour b)
                {
                    ((Behaviour)to).on = b.on;
                }
            }
            Transform t = copy.transform;
            t.Attach(parent);
            if (parent == null)
            {
                t.position = src.transform.position;
            }
            copy.SetActive(true);
            return (T)map[original];
        }

        /// <summary>The copy's objects and components, without field values yet; the root starts inactive.</summary>
        static GameObject Build(GameObject src, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
        {
            var go = new GameObject(src.name) { tag = src.tag, layer = src.layer };
            go.activeSelf = parent != null && src.activeSelf;
            go.transform.Attach(parent);
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localScale = src.transform.localScale;
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.components)
            {
                if (!(c is Transform) && !c.dead)
                {
                    Component n = go.Attach(c.GetType());
                    map[c] = n;
                    pairs.Add((c, n));
                }
            }
            foreach (Transform child in src.transform.children.ToArray())
            {
                Build(child.gameObject, go.transform, map, pairs);
            }
            return go;
        }

        static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

        /// <summary>
        /// Every instance field, base classes included, except the engine's own bookkeeping and
        /// [NonSerialized] ones (which keep the copy's own starting value, as Unity's serializer does).
        /// </summary>
        static FieldInfo[] Fields(Type type)
        {
            if (!fieldCache.TryGetValue(type, out FieldInfo[] fields))
            {
                var list = new List<FieldInfo>();
                for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
                {
                    if (t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour))
                    {
                        list.AddRange(Array.FindAll(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly), f => !f.IsDefined(typeof(NonSerializedAttribute), false)));
                    }
                }
                fieldCache[type] = fields = list.ToArray();
            }
            return fields;
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in Fields(from.GetType()))
            {
                f.SetValue(to, Map(f.GetValue(from), map));
            }
        }

        /// <summary>
        /// A field value for the copy: objects of the copied hierarchy become their copies, arrays,
        /// lists and [Serializable] plain classes are copied, anything else is kept.
        /// </summary>
        static object Map(object v, Dictionary<object, object> map)
        {
            if (v == null || v is Object || v is string)
            {
                return v != null && map.TryGetValue(v, out object m) ? m : v;
            }
            if (map.TryGetValue(v, out object done))
            {
                return done;
            }
            Type t = v.GetType();
            if (v is Delegate d)
            {
                Delegate r = null;
                foreach (Delegate one in d.GetInvocationList())
                {
                    r = Delegate.Combine(r, one.Target != null && map.TryGetValue(one.Target, out object to)
                        ? Delegate.CreateDelegate(one.GetType(), to, one.Method) : one);
                }
                return r;
            }
            if (v is Array a)
            {
                var copy = (Array)a.Clone();
                map[v] = copy;
                for (int i = 0; i < a.Length; i++)
                {
                    copy.SetValue(Map(a.GetValue(i), map), i);
                }
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                map[v] = list;
                foreach (object item in (IList)v)
                {
                    list.Add(Map(item, map));
                }
                return list;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) && !t.IsEnum && !t.IsPrimitive && t.Assembly == typeof(Object).Assembly)
            {
                object copy = t.IsValueType ? v : RuntimeHelpers.GetUninitializedObject(t);
                if (!t.IsValueType)
                {
                    map[v] = copy;
                }
                CopyFields(v, copy, map);
                return copy;
            }
            return v;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)Activator.CreateInstance(typeof(T), true);
        }
    }
}
