// Stand-in for Unity's Animator: there is no state machine and nothing is animated; the animator
// keeps the parameters it is given (triggers, bools, ints, floats) so they can be read back.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>An animator controller asset (editor data; here only a named reference).</summary>
    public class RuntimeAnimatorController : Object
    {
    }

    public class Animator : Behaviour
    {
        // Not copied by Instantiate: parameters come from the controller and are not serialized.
        [NonSerialized] readonly Dictionary<string, object> values = new Dictionary<string, object>();
        [NonSerialized] readonly List<string> fired = new List<string>();

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }

        /// <summary>Stand-in only: every trigger set so far, in order.</summary>
        public IReadOnlyList<string> firedTriggers => fired;

        public void SetTrigger(string name)
        {
            values[name] = true;
            fired.Add(name);
        }

        /// <summary>Stand-in only: whether the trigger was set.</summary>
        public bool GetTrigger(string name) => GetBool(name);

        public void SetBool(string name, bool value) => values[name] = value;
        public bool GetBool(string name) => Get<bool>(name);
        public void SetInteger(string name, int value) => values[name] = value;
        public void SetFloat(string name, float value) => values[name] = value;
        public float GetFloat(string name) => Get<float>(name);

        T Get<T>(string name)
        {
            return values.TryGetValue(name, out object v) && v is T t ? t : default;
        }
    }
}
