/*
 * Asset holding one read-only string, so senders and listeners can share a message type name.
 */
using UnityEngine;

namespace Lantevia.Games
{
    [CreateAssetMenu(menuName = "StringContainer")]
    public class StringContainer : ScriptableObject
    {
        [SerializeField]
        string value;
        public string Value
        {
            get
            {
                return value;
            }
        }
    }
}
