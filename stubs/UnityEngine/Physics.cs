// Stand-in for the Unity engine: 2D colliders as boxes, triggers (sent by Engine) and ray casts.
// Nothing is moved by physics.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider2D : Component
    {
        public abstract Bounds bounds { get; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        /// <summary>
        /// Unity's collider bounds follow the transform's scale, rotation and the collider offset,
        /// but this stub uses the plain size at the position.
        /// </summary>
        public override Bounds bounds => new Bounds(transform.position, size);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        public override Bounds bounds => new Bounds(transform.position, new Vector3(radius * 2, radius * 2));
    }

    public class Rigidbody2D : Component
    {
        public bool isKinematic;
    }

    public struct RaycastHit2D
    {
        public Vector2 point;
        public float distance;
        public Transform transform;
    }

    public static class Physics2D
    {
        // Every collider that the ray enters within distance, nearest first.
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance)
        {
            Vector3 d = ((Vector3)direction).normalized;
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            foreach (Collider2D c in Object.FindObjectsOfType<Collider2D>())
            {
                Bounds b = c.bounds;
                float near = 0;
                float far = distance;
                if (Slab(origin.x, d.x, b.min.x, b.max.x, ref near, ref far) && Slab(origin.y, d.y, b.min.y, b.max.y, ref near, ref far))
                {
                    hits.Add(new RaycastHit2D { point = new Vector2(origin.x + d.x * near, origin.y + d.y * near), distance = near, transform = c.transform });
                }
            }
            return hits.OrderBy(hit => hit.distance).ToArray();
        }

        static bool Slab(float origin, float d, float min, float max, ref float near, ref float far)
        {
            if (Math.Abs(d) < 1e-6f)
            {
                return origin >= min && origin <= max;
            }
            float t1 = (min - origin) / d;
            float t2 = (max - origin) / d;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }
    }
}
