// Stand-in for Unity's Transform: parent and children, local position and scale.
// Only positions add up the hierarchy (position = parent's position + localPosition); nothing is
// rotated or scaled by its parents.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 position
        {
            get => (object)parentT == null ? localPosition : parentT.position + localPosition;
            set => localPosition = (object)parentT == null ? value : value - parentT.position;
        }

        /// <summary>Setting it keeps the world position, as SetParent(p) does.</summary>
        public Transform parent
        {
            get => parentT;
            set => SetParent(value);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>Moves under <paramref name="parent"/> (null: the root); OnEnable/OnDisable follow the new activeInHierarchy.</summary>
        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            Attach(parent);
            if (worldPositionStays)
            {
                position = world;
            }
            GameObject.Sync(gameObject);
        }

        internal void Attach(Transform parent)
        {
            parentT?.children.RemoveAll(c => ReferenceEquals(c, this));
            parentT = parent;
            parent?.children.Add(this);
        }

        public bool IsChildOf(Transform parent)
        {
            return ReferenceEquals(this, parent) || (object)parentT != null && parentT.IsChildOf(parent);
        }
    }
}
