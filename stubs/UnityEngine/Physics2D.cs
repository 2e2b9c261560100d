// Stand-in for Unity's 2D physics queries (UnityEngine: Physics2D, Collider2D, LayerMask), not the real engine.
// No dynamics: queries are answered geometrically from the live, enabled Box/Circle colliders on the mask's layers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Fixed layer table: 0 Default, 1 TransparentFX, 2 Ignore Raycast, 4 Water, 5 UI, 8 Bound, 9 Enemy, 10 Player, 11 Bullet, 12 Item.</summary>
    [Serializable]
    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null, "Bound", "Enemy", "Player", "Bullet", "Item" };
        int mask;
        public int value { get => mask; set => mask = value; }
        public static implicit operator int(LayerMask m) => m.mask;
        public static implicit operator LayerMask(int v) => new LayerMask { mask = v };
        public static int NameToLayer(string name) => Array.IndexOf(names, name);
        public static int GetMask(params string[] layerNames)
        {
            int m = 0;
            foreach (string n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
            return m;
        }
    }

    public abstract class Collider2D : Behaviour
    {
        public Vector2 offset { get; set; }
        /// <summary>World-space bounding box.</summary>
        public abstract Bounds bounds { get; }
        internal abstract bool Overlaps(Vector2 center, float radius);
        internal abstract bool OverlapsBox(Vector2 center, Vector2 size, float angle);
        internal Vector2 WorldCenter => transform.TransformPoint(offset);
        /// <summary>Distance from a point outside an axis-aligned box (half size h) centred at the origin, in the box's frame.</summary>
        internal static float OutsideSqr(Vector2 local, Vector2 h)
        {
            Vector2 d = new Vector2(Math.Max(Math.Abs(local.x) - h.x, 0), Math.Max(Math.Abs(local.y) - h.y, 0));
            return d.sqrMagnitude;
        }
    }

    /// <summary>size and offset scaled by lossyScale, turned by the z rotation.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        Vector2 WorldSize { get { Vector3 s = transform.lossyScale; return new Vector2(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y)); } }
        float Angle => transform.eulerAngles.z;
        public override Bounds bounds
        {
            get
            {
                Vector2 ws = WorldSize; float a = Angle * Mathf.Deg2Rad, c = Math.Abs(Mathf.Cos(a)), s = Math.Abs(Mathf.Sin(a));
                Vector3 center = WorldCenter; center.z = transform.position.z;
                return new Bounds(center, new Vector3(ws.x * c + ws.y * s, ws.x * s + ws.y * c, 0));
            }
        }
        internal override bool Overlaps(Vector2 center, float radius) => OutsideSqr(Physics2D.Rotate(center - WorldCenter, -Angle), WorldSize / 2) <= radius * radius;
        internal override bool OverlapsBox(Vector2 center, Vector2 boxSize, float angle) => Physics2D.BoxesOverlap(WorldCenter, WorldSize, Angle, center, boxSize, angle);
    }

    /// <summary>radius scaled by the larger of |lossyScale.x|, |lossyScale.y|.</summary>
    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
        float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }
        public override Bounds bounds
        {
            get { float r = WorldRadius; Vector3 center = WorldCenter; center.z = transform.position.z; return new Bounds(center, new Vector3(2 * r, 2 * r, 0)); }
        }
        internal override bool Overlaps(Vector2 center, float r) { float t = WorldRadius + r; return (center - WorldCenter).sqrMagnitude <= t * t; }
        internal override bool OverlapsBox(Vector2 center, Vector2 size, float angle) => OutsideSqr(Physics2D.Rotate(WorldCenter - center, -angle), size / 2) <= WorldRadius * WorldRadius;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
        public Vector2 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform => collider != null ? collider.transform : null;
        public static implicit operator bool(RaycastHit2D h) => h.collider != null;
    }

    public static class Physics2D
    {
        public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);

        internal static Vector2 Rotate(Vector2 v, float degrees)
        {
            float a = degrees * Mathf.Deg2Rad, c = Mathf.Cos(a), s = Mathf.Sin(a);
            return new Vector2(v.x * c - v.y * s, v.x * s + v.y * c);
        }

        /// <summary>Separating-axis test of two turned boxes.</summary>
        internal static bool BoxesOverlap(Vector2 c1, Vector2 s1, float a1, Vector2 c2, Vector2 s2, float a2)
        {
            Vector2 d = c2 - c1;
            foreach (Vector2 ax in new[] { Rotate(Vector2.right, a1), Rotate(Vector2.up, a1), Rotate(Vector2.right, a2), Rotate(Vector2.up, a2) })
                if (Math.Abs(Vector2.Dot(d, ax)) > Extent(s1, a1, ax) + Extent(s2, a2, ax)) return false;
            return true;
        }
        static float Extent(Vector2 size, float angle, Vector2 axis)
            => Math.Abs(Vector2.Dot(Rotate(new Vector2(size.x / 2, 0), angle), axis)) + Math.Abs(Vector2.Dot(Rotate(new Vector2(0, size.y / 2), angle), axis));

        /// <summary>Moves the shape from origin along direction in 0.02 steps up to distance (a zero direction or distance is a plain overlap);
        /// each live, enabled collider on the mask's layers is hit at its first touching step. Sorted by distance.</summary>
        static RaycastHit2D[] Sweep(Vector2 origin, Vector2 direction, float distance, int layerMask, Func<Collider2D, Vector2, bool> overlaps)
        {
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            Vector2 dir = direction.normalized;
            if (dir == Vector2.zero) distance = 0;
            // The length is capped at 10000 and sampled in steps of at most 0.02 (distance 1 gives
            // 50 steps), so a hit distance falls on a step and a collider thinner than a step can
            // be skipped; Unity finds the exact contact distance.
            int steps = distance > 0 ? (int)Math.Ceiling(Math.Min(distance, 10000f) / 0.02f) : 0;
            foreach (Object o in EngineHost.FindAll(typeof(Collider2D), false))
            {
                Collider2D c = (Collider2D)o;
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                for (int i = 0; i <= steps; i++)
                {
                    float d = steps == 0 ? 0 : Math.Min(distance, 10000f) * i / steps;
                    Vector2 p = origin + dir * d;
                    if (!overlaps(c, p)) continue;
                    // The point is the spot on the collider's bounding box nearest the shape's
                    // centre at that step, not Unity's contact point on the collider's outline.
                    hits.Add(new RaycastHit2D { collider = c, distance = d, point = c.bounds.ClosestPoint(p) });
                    break;
                }
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction, float distance, int layerMask)
            => Sweep(origin, direction, distance, layerMask, (c, p) => c.Overlaps(p, radius));
        public static RaycastHit2D[] BoxCastAll(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
            => Sweep(origin, direction, distance, layerMask, (c, p) => c.OverlapsBox(p, size, angle));
        public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
        {
            RaycastHit2D[] h = BoxCastAll(origin, size, angle, direction, distance, layerMask);
            return h.Length > 0 ? h[0] : default;
        }
    }
}
