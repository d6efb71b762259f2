// Stand-in for Core GameKit's world variables (DarkTonic.CoreGameKit): named integers that the host
// declares as a scene would, cleared when the engine loop resets.
using System.Collections.Generic;

namespace DarkTonic.CoreGameKit
{
    public class InGameWorldVariable
    {
        public readonly int? MinValue, MaxValue;

        /// <summary>The value; a plain set is not held within min and max.</summary>
        public int CurrentIntValue { get; set; }

        internal InGameWorldVariable(int? min, int? max)
        {
            MinValue = min;
            MaxValue = max;
        }

        /// <summary>Sets the value, held within min and max.</summary>
        public void SetIntValueIfAllowed(int value)
        {
            if (MinValue.HasValue && value < MinValue.Value)
                value = MinValue.Value;
            if (MaxValue.HasValue && value > MaxValue.Value)
                value = MaxValue.Value;
            CurrentIntValue = value;
        }
    }

    public static class WorldVariableTracker
    {
        static readonly Dictionary<string, InGameWorldVariable> variables = new Dictionary<string, InGameWorldVariable>();

        static WorldVariableTracker() { UnityEngine.EngineLoop.Resetting += variables.Clear; }

        /// <summary>Stand-in only: declares (or replaces) a world variable, as a scene would.</summary>
        public static void Declare(string name, int startValue, int? min = null, int? max = null)
        {
            var variable = new InGameWorldVariable(min, max);
            variable.SetIntValueIfAllowed(startValue);
            variables[name] = variable;
        }

        /// <summary>The declared variable of that name, or null.</summary>
        public static InGameWorldVariable GetWorldVariable(string name)
        {
            InGameWorldVariable variable = null;
            if (name != null)
                variables.TryGetValue(name, out variable);
            return variable;
        }
    }
}

namespace DarkTonic.CoreGameKit.Messages { }
