// Stand-in for EasyTouch's touch events. Nothing reads a screen here: the host (the touch screen)
// raises a touch with EasyTouch.Raise (stand-in only). EngineLoop.Reset drops every listener.
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class EasyTouch
    {
        public enum SwipeDirection { None, Left, Right, Up, Down }

        /// <summary>Stand-in only: which event a host touch raises (the game's tap handlers are empty).</summary>
        public enum Evt { TouchStart, TouchDown, TouchUp }

        public delegate void GestureHandler(Gesture gesture);

        public static event GestureHandler On_TouchStart, On_TouchDown, On_TouchUp;
        public static event GestureHandler On_LongTapStart, On_LongTap, On_LongTapEnd, On_SimpleTap;

        static EasyTouch()
        {
            EngineLoop.Resetting += () => On_TouchStart = On_TouchDown = On_TouchUp =
                On_LongTapStart = On_LongTap = On_LongTapEnd = On_SimpleTap = null;
        }

        /// <summary>Stand-in only: sends the gesture to that event's listeners.</summary>
        public static void Raise(Evt evt, Gesture gesture)
        {
            GestureHandler handler = evt switch
            {
                Evt.TouchStart => On_TouchStart,
                Evt.TouchDown => On_TouchDown,
                _ => On_TouchUp,
            };
            handler?.Invoke(gesture);
        }
    }

    public class Gesture
    {
        public int fingerIndex;
        public Vector2 position;
        /// <summary>The UI element under the touch, or null.</summary>
        public GameObject pickedUIElement;
        public EasyTouch.SwipeDirection swipe;
        public Vector2 swipeVector;

        /// <summary>Angle of swipeVector in degrees, counter-clockwise from the right.</summary>
        public float GetSwipeOrDragAngle()
        {
            return Mathf.Atan2(swipeVector.y, swipeVector.x) * Mathf.Rad2Deg;
        }
    }
}
