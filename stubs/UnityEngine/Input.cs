// Stand-in for Unity's Input: the host presses and releases buttons and keys between frames
// (Press/Release are stand-in only). Down holds only in the first frame after a press, Up only in
// the first frame after a release, and GetButton while held.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        P = 112,
        Mouse0 = 323
    }

    public static class Input
    {
        static readonly HashSet<object> held = new HashSet<object>();
        static HashSet<object> pressed = new HashSet<object>(), released = new HashSet<object>();
        static HashSet<object> down = new HashSet<object>(), up = new HashSet<object>();

        /// <summary>Stand-in only: <paramref name="k"/> is a button name or a KeyCode.</summary>
        public static void Press(object k)
        {
            if (held.Add(k))
            {
                pressed.Add(k);
            }
        }

        public static void Release(object k)
        {
            if (held.Remove(k))
            {
                released.Add(k);
            }
        }

        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
        public static bool GetButton(string buttonName) => held.Contains(buttonName);
        public static bool GetButtonUp(string buttonName) => up.Contains(buttonName);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        /// <summary>Button 0 is KeyCode.Mouse0.</summary>
        public static bool GetMouseButtonDown(int button) => down.Contains(KeyCode.Mouse0 + button);

        /// <summary>What was pressed or released since the last frame becomes this frame's Down and Up.</summary>
        internal static void NextFrame()
        {
            (down, pressed) = (pressed, down);
            (up, released) = (released, up);
            pressed.Clear();
            released.Clear();
        }

        internal static void Clear()
        {
            held.Clear();
            pressed.Clear();
            released.Clear();
            down.Clear();
            up.Clear();
        }
    }
}
