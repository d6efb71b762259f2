using System;
using UnityEngine.Events;

namespace Lantevia.Games
{
    /// <summary>
    /// Inspector event that hands on an event's key items.
    /// </summary>
    [Serializable]
    public class DispatchEventKeyItemArray : UnityEvent<EventKeyItem[]>
    {
    }
}
