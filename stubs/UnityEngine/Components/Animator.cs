// Stand-in for Unity's Animator: there is no state machine and nothing is animated; the animator
// keeps the parameters it is given (triggers, bools, ints, floats) so they can be read back.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>An animator controller asset (editor data; here only a named reference).</summary>
    public class RuntimeAnimatorController : Object
    {
    }

    public class Animator : Behaviour
    {
        class State
        {
            public readonly Dictionary<string, object> values = new Dictionary<string, object>();
            public readonly List<string> fired = new List<string>();
        }

        // Kept per instance outside the fields, so a copy made by Instantiate starts fresh, as
        // parameters come from the controller and are not serialized.
        static readonly ConditionalWeakTable<Animator, State> states = new ConditionalWeakTable<Animator, State>();
        RuntimeAnimatorController controller;

        State S => states.GetValue(this, _ => new State());

        /// <summary>Assigning another controller starts its parameters afresh.</summary>
        public RuntimeAnimatorController runtimeAnimatorController
        {
            get => controller;
            set
            {
                if (value != controller)
                {
                    S.values.Clear();
                }
                controller = value;
            }
        }

        /// <summary>Stand-in only: every trigger set so far, in order.</summary>
        public IReadOnlyList<string> firedTriggers => S.fired;

        public void SetTrigger(string name)
        {
            S.values[name] = true;
            S.fired.Add(name);
        }

        public void ResetTrigger(string name) => S.values[name] = false;

        /// <summary>Stand-in only: whether the trigger is set and not reset.</summary>
        public bool GetTrigger(string name) => GetBool(name);

        public void SetBool(string name, bool value) => S.values[name] = value;
        public bool GetBool(string name) => Get<bool>(name);
        public void SetInteger(string name, int value) => S.values[name] = value;
        public int GetInteger(string name) => Get<int>(name);
        public void SetFloat(string name, float value) => S.values[name] = value;
        public float GetFloat(string name) => Get<float>(name);

        T Get<T>(string name)
        {
            return S.values.TryGetValue(name, out object v) && v is T t ? t : default;
        }
    }
}
