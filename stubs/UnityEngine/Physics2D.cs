// Stand-in for the Unity engine (not Unity's code): 2D colliders, trigger messages and the ray test at a point.
// Shapes use world positions and lossy scale; rotation is ignored. No Rigidbody2D is needed for triggers here.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Bounds
    {
        public Vector3 center, size;
        public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
        public Vector3 extents { get { return size * 0.5f; } }
        public Vector3 min { get { return center - extents; } }
        public Vector3 max { get { return center + extents; } }
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;

        internal Vector2 Center
        {
            get { Vector3 s = transform.lossyScale; return (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y); }
        }
        internal Vector2 ScaleAbs { get { Vector3 s = transform.lossyScale; return new Vector2(Math.Abs(s.x), Math.Abs(s.y)); } }
        internal virtual Vector2 HalfSize { get { return Vector2.zero; } }
        public Bounds bounds { get { return new Bounds(Center, HalfSize * 2); } }
        internal virtual bool Contains(Vector2 p) { return false; }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal float WorldRadius { get { var s = ScaleAbs; return radius * Math.Max(s.x, s.y); } }
        internal override Vector2 HalfSize { get { return new Vector2(WorldRadius, WorldRadius); } }
        internal override bool Contains(Vector2 p) { return (p - Center).sqrMagnitude <= WorldRadius * WorldRadius; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        internal override Vector2 HalfSize { get { return Vector2.Scale(size, ScaleAbs) * 0.5f; } }
        internal override bool Contains(Vector2 p)
        {
            Vector2 d = p - Center, h = HalfSize;
            return Math.Abs(d.x) <= h.x && Math.Abs(d.y) <= h.y;
        }
    }

    /// <summary>
    /// velocity, gravityScale and isKinematic are only stored; nothing in this stub moves the body,
    /// unlike Unity, which integrates them each physics step.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public bool isKinematic;
        public float gravityScale = 1;
        public Vector2 velocity;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public Transform transform { get { return collider != null ? collider.transform : null; } }
        public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        static List<Collider2D> LiveColliders()
        {
            var list = new List<Collider2D>();
            foreach (var go in EngineHost.objects)
                if (!go.destroyed && go.activeInHierarchy)
                    foreach (var c in go.components)
                        if (c is Collider2D col && col.enabledSent) list.Add(col);
            return list;
        }

        static bool Overlap(Collider2D a, Collider2D b)
        {
            if (a is CircleCollider2D ca && b is CircleCollider2D cb)
            {
                float r = ca.WorldRadius + cb.WorldRadius;
                return (ca.Center - cb.Center).sqrMagnitude <= r * r;
            }
            if (a is CircleCollider2D c1 && b is BoxCollider2D b1) return CircleBox(c1, b1);
            if (b is CircleCollider2D c2 && a is BoxCollider2D b2) return CircleBox(c2, b2);
            Vector2 d = a.Center - b.Center, h = a.HalfSize + b.HalfSize;
            return Math.Abs(d.x) <= h.x && Math.Abs(d.y) <= h.y;
        }

        static bool CircleBox(CircleCollider2D c, BoxCollider2D b)
        {
            Vector2 bc = b.Center, h = b.HalfSize, p = c.Center;
            var closest = new Vector2(Mathf.Clamp(p.x, bc.x - h.x, bc.x + h.x), Mathf.Clamp(p.y, bc.y - h.y, bc.y + h.y));
            return (p - closest).sqrMagnitude <= c.WorldRadius * c.WorldRadius;
        }

        // Each frame: OnTriggerEnter2D to every script (enabled or not, as in Unity) on both sides of a pair (one at least a trigger) that starts overlapping.
        internal static void Step()
        {
            // Only OnTriggerEnter2D is sent here. Unity also sends OnTriggerStay2D every frame
            // while a pair overlaps and OnTriggerExit2D when it separates.
            var cols = LiveColliders();
            var now = new HashSet<(Collider2D, Collider2D)>();
            var entered = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider2D a = cols[i], b = cols[j];
                    if ((!a.isTrigger && !b.isTrigger) || ReferenceEquals(a.go, b.go) || !Overlap(a, b)) continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b)) && !touching.Contains((b, a))) entered.Add((a, b));
                }
            touching = now;
            foreach (var (a, b) in entered)
            {
                if (a.enabledSent && b.enabledSent) Send(a.go, b);
                if (a.enabledSent && b.enabledSent) Send(b.go, a);
            }
        }

        static void Send(GameObject go, Collider2D other)
        {
            foreach (var c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed) EngineHost.Send(mb, "OnTriggerEnter2D", other, true);
        }

        internal static void Clear() { touching.Clear(); }

        // The collider under the ray's origin (x, y); the nearest to the camera (lowest z) when several.
        public static RaycastHit2D GetRayIntersection(Ray ray, float distance)
        {
            // direction and distance are ignored here and only the origin's x, y is tested. Unity
            // casts along the ray and reports only colliders within distance.
            var hit = new RaycastHit2D();
            Vector2 p = ray.origin;
            foreach (var c in LiveColliders())
                if (c.Contains(p) && (hit.collider == null || c.transform.position.z < hit.collider.transform.position.z))
                {
                    hit.collider = c;
                    hit.point = p;
                }
            return hit;
        }
        public static RaycastHit2D GetRayIntersection(Ray ray) { return GetRayIntersection(ray, Mathf.Infinity); }
    }
}
