// Stand-in for MoreMountains.Tools' MMEventManager: a triggered event is logged to the console.
using UnityEngine;

namespace MoreMountains.Tools
{
    public static class MMEventManager
    {
        public static void TriggerEvent(string eventName)
        {
            Debug.Log("MMEventManager: " + eventName);
        }
    }
}
