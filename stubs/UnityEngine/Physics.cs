// Stand-in for the Unity engine (UnityEngine): plain 2D physics (bodies move by their velocity,
// overlapping colliders get trigger and collision messages, no response) and the 3D trigger
// collider. Holds only what the game's scripts call. Not the engine.
using System;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;

        /// <summary>
        /// Shapes are tested at their transform positions with radius and size as given. Unlike
        /// Unity, this stub ignores transform scale and rotation, so boxes stay axis-aligned.
        /// </summary>
        internal bool Overlaps(Collider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            CircleCollider2D ca = this as CircleCollider2D, cb = other as CircleCollider2D;
            if (ca != null && cb != null) return Vector2.Distance(a, b) < ca.radius + cb.radius;
            if (ca == null && cb == null)
            {
                Vector2 sa = ((BoxCollider2D)this).size, sb = ((BoxCollider2D)other).size;
                return Math.Abs(a.x - b.x) < (sa.x + sb.x) / 2 && Math.Abs(a.y - b.y) < (sa.y + sb.y) / 2;
            }
            CircleCollider2D circle = ca ?? cb;
            BoxCollider2D box = (BoxCollider2D)(ca == null ? this : other);
            Vector3 c = circle.transform.position, p = box.transform.position;
            Vector2 nearest = new Vector2(Mathf.Clamp(c.x, p.x - box.size.x / 2, p.x + box.size.x / 2), Mathf.Clamp(c.y, p.y - box.size.y / 2, p.y + box.size.y / 2));
            return Vector2.Distance(nearest, c) < circle.radius;
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        public Collision2D(Component other) { collider = (Collider2D)other; }

        public Collider2D collider { get; private set; }
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct RaycastHit2D { }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        /// <summary>
        /// Likewise for 3D boxes, with no scale or rotation, unlike Unity.
        /// </summary>
        internal bool Overlaps(Collider other)
        {
            Vector3 a = transform.position, b = other.transform.position, sa = ((BoxCollider)this).size, sb = ((BoxCollider)other).size;
            return Math.Abs(a.x - b.x) < (sa.x + sb.x) / 2 && Math.Abs(a.y - b.y) < (sa.y + sb.y) / 2 && Math.Abs(a.z - b.z) < (sa.z + sb.z) / 2;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }
}
