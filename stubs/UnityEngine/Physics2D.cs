// Stand-in for Unity's 2D physics, plainly: a collider is a flat surface at its transform's y.
// Physics2D.Raycast finds the nearest such surface along the ray; EngineLoop moves each Rigidbody2D
// by gravity and velocity and lands it on a surface it would pass through below it. Triggers are
// delivered by the host (SendMessage("OnTriggerEnter2D", collider)), not detected here.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ForceMode2D
    {
        Impulse = 1
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }

        /// <summary>Its world box: centred on the transform's position.</summary>
        public Bounds bounds => new Bounds(transform.position, Size);

        internal virtual Vector3 Size => Vector3.zero;
        internal bool Live => on && !dead && gameObject.activeInHierarchy;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        internal override Vector3 Size => size;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
        internal override Vector3 Size => new Vector3(radius * 2f, radius * 2f, 0f);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }

        /// <summary>An impulse (the only mode asked for) changes the velocity at once; the mass is 1.</summary>
        public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force;

        internal void Simulate(float dt, List<Collider2D> surfaces)
        {
            velocity += Physics2D.gravity * dt;
            Vector3 from = transform.position;
            Vector3 to = from + (Vector3)(velocity * dt);
            // Falling: the highest surface of another object between here and there stops it.
            bool falling = velocity.y < 0f;
            foreach (Collider2D c in surfaces)
            {
                float y = c.transform.position.y;
                if (falling && !c.transform.IsChildOf(transform) && y <= from.y && y >= to.y)
                {
                    to.y = y;
                    velocity = new Vector2(velocity.x, 0f);
                }
            }
            transform.position = to;
        }
    }

    public static class Physics2D
    {
        internal static readonly Vector2 gravity = new Vector2(0f, -9.81f);

        /// <summary>
        /// The nearest live collider whose surface (the line at its transform's y) the ray meets within
        /// the distance, on a layer in the mask.
        /// </summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            var hit = new RaycastHit2D();
            Vector2 d = direction.normalized;
            foreach (Collider2D c in Colliders())
            {
                float t = d.y == 0f ? -1f : (c.transform.position.y - origin.y) / d.y;
                if (t >= 0f && t <= distance && (layerMask & (1 << c.gameObject.layer)) != 0 && (hit.collider == null || t < hit.distance))
                {
                    hit = new RaycastHit2D { collider = c, distance = t, point = origin + d * t };
                }
            }
            return hit;
        }

        static List<Collider2D> Colliders()
        {
            var all = new List<Collider2D>();
            foreach (GameObject go in EngineLoop.objects)
            {
                foreach (Component c in go.components)
                {
                    if (c is Collider2D col && col.Live)
                    {
                        all.Add(col);
                    }
                }
            }
            return all;
        }

        /// <summary>One step of the bodies on active objects, landing on live non-trigger colliders.</summary>
        internal static void Simulate()
        {
            List<Collider2D> surfaces = Colliders().FindAll(c => !c.isTrigger);
            foreach (GameObject go in EngineLoop.objects.ToArray())
            {
                if (go.activeInHierarchy)
                {
                    go.GetComponent<Rigidbody2D>()?.Simulate(Time.deltaTime, surfaces);
                }
            }
        }
    }
}
