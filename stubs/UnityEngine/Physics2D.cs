// Stand-in for Unity's 2D physics queries (UnityEngine: Physics2D, Collider2D, LayerMask), not the real engine.
// No dynamics: queries are answered geometrically from the live, enabled Box/Circle colliders on the mask's layers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Fixed layer table.</summary>
    [Serializable]
    public struct LayerMask
    {
        static readonly string[] names = new string[32];
        static LayerMask()
        {
            names[0] = "Default"; names[1] = "TransparentFX"; names[2] = "Ignore Raycast"; names[4] = "Water"; names[5] = "UI";
            names[8] = "Bound"; names[9] = "Enemy"; names[10] = "Player"; names[11] = "Bullet"; names[12] = "Item";
        }
        [SerializeField] int m_Mask;
        public int value { get => m_Mask; set => m_Mask = value; }
        public static implicit operator int(LayerMask m) => m.m_Mask;
        public static implicit operator LayerMask(int v) => new LayerMask { m_Mask = v };
        public static int NameToLayer(string name) => Array.IndexOf(names, name);
        public static string LayerToName(int layer) => layer >= 0 && layer < 32 ? names[layer] ?? "" : "";
        public static int GetMask(params string[] layerNames)
        {
            int m = 0;
            foreach (string n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
            return m;
        }
    }

    public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }
    public enum ForceMode2D { Force = 0, Impulse = 1 }

    /// <summary>Plain data: no simulation runs.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public float angularVelocity { get; set; }
        public float gravityScale { get; set; } = 1f;
        public float mass { get; set; } = 1f;
        public float drag { get; set; }
        public bool isKinematic { get => bodyType == RigidbodyType2D.Kinematic; set => bodyType = value ? RigidbodyType2D.Kinematic : RigidbodyType2D.Dynamic; }
        public RigidbodyType2D bodyType { get; set; }
        public bool simulated { get; set; } = true;
        public bool freezeRotation { get; set; }
        public Vector2 position { get => transform.position; set => transform.position = value; }
        public float rotation { get => transform.eulerAngles.z; set => transform.eulerAngles = new Vector3(0, 0, value); }
        public void MovePosition(Vector2 p) => position = p;
        public void MoveRotation(float a) => rotation = a;
        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) { velocity += mode == ForceMode2D.Impulse ? force / mass : force * Time.deltaTime / mass; }
    }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
        public bool usedByEffector { get; set; }
        public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
        /// <summary>World-space bounding box.</summary>
        public abstract Bounds bounds { get; }
        internal abstract bool Overlaps(Vector2 center, float radius);
        internal abstract bool OverlapsBox(Vector2 center, Vector2 size, float angle);
        public bool OverlapPoint(Vector2 p) => Overlaps(p, 0f);
        internal Vector2 WorldCenter => transform.TransformPoint(offset);
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size { get; set; } = Vector2.one;
        public float edgeRadius { get; set; }
        public bool autoTiling { get; set; }
        Vector2 WorldSize { get { Vector3 s = transform.lossyScale; return new Vector2(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y)); } }
        float Angle => transform.eulerAngles.z;
        public override Bounds bounds
        {
            get
            {
                Vector2 ws = WorldSize; float a = Angle * Mathf.Deg2Rad, c = Math.Abs(Mathf.Cos(a)), s = Math.Abs(Mathf.Sin(a));
                return new Bounds(WorldCenter, new Vector3(ws.x * c + ws.y * s, ws.x * s + ws.y * c, 0));
            }
        }
        internal override bool Overlaps(Vector2 center, float radius)
        {
            Vector2 local = Physics2D.Rotate(center - WorldCenter, -Angle);
            Vector2 h = WorldSize / 2;
            Vector2 d = new Vector2(Math.Max(Math.Abs(local.x) - h.x, 0), Math.Max(Math.Abs(local.y) - h.y, 0));
            return d.sqrMagnitude <= radius * radius;
        }
        internal override bool OverlapsBox(Vector2 center, Vector2 boxSize, float angle) => Physics2D.BoxesOverlap(WorldCenter, WorldSize, Angle, center, boxSize, angle);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius { get; set; } = 0.5f;
        float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); } }
        public override Bounds bounds { get { float r = WorldRadius; return new Bounds(WorldCenter, new Vector3(2 * r, 2 * r, 0)); } }
        internal override bool Overlaps(Vector2 center, float r) { float t = WorldRadius + r; return (center - WorldCenter).sqrMagnitude <= t * t; }
        internal override bool OverlapsBox(Vector2 center, Vector2 size, float angle)
        {
            Vector2 local = Physics2D.Rotate(WorldCenter - center, -angle);
            Vector2 h = size / 2;
            Vector2 d = new Vector2(Math.Max(Math.Abs(local.x) - h.x, 0), Math.Max(Math.Abs(local.y) - h.y, 0));
            return d.sqrMagnitude <= WorldRadius * WorldRadius;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; set; }
        public Vector2 point { get; set; }
        public Vector2 normal { get; set; }
        public Vector2 centroid { get; set; }
        public float distance { get; set; }
        public float fraction { get; set; }
        public Transform transform => collider != null ? collider.transform : null;
        public Rigidbody2D rigidbody => collider != null ? collider.attachedRigidbody : null;
        public static implicit operator bool(RaycastHit2D h) => h.collider != null;
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public const int AllLayers = -1;
        public static Vector2 gravity { get; set; } = new Vector2(0, -9.81f);
        public static bool queriesHitTriggers { get; set; } = true;

        internal static Vector2 Rotate(Vector2 v, float degrees)
        {
            float a = degrees * Mathf.Deg2Rad, c = Mathf.Cos(a), s = Mathf.Sin(a);
            return new Vector2(v.x * c - v.y * s, v.x * s + v.y * c);
        }

        internal static bool BoxesOverlap(Vector2 c1, Vector2 s1, float a1, Vector2 c2, Vector2 s2, float a2)
        {
            Vector2[] axes = { Rotate(Vector2.right, a1), Rotate(Vector2.up, a1), Rotate(Vector2.right, a2), Rotate(Vector2.up, a2) };
            Vector2 d = c2 - c1;
            foreach (Vector2 ax in axes)
            {
                float r1 = Project(s1, a1, ax), r2 = Project(s2, a2, ax);
                if (Math.Abs(Vector2.Dot(d, ax)) > r1 + r2) return false;
            }
            return true;
        }
        static float Project(Vector2 size, float angle, Vector2 axis)
            => Math.Abs(Vector2.Dot(Rotate(new Vector2(size.x / 2, 0), angle), axis)) + Math.Abs(Vector2.Dot(Rotate(new Vector2(0, size.y / 2), angle), axis));

        static IEnumerable<Collider2D> Live(int layerMask)
        {
            foreach (Object o in EngineHost.FindAll(typeof(Collider2D), false))
            {
                Collider2D c = (Collider2D)o;
                if (!c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (c.isTrigger && !queriesHitTriggers) continue;
                yield return c;
            }
        }

        /// <summary>Sweeps a shape along a direction; distance 0 (or zero direction) is a plain overlap. Hits sorted by distance.</summary>
        static RaycastHit2D[] Sweep(Vector2 origin, Vector2 direction, float distance, int layerMask, Func<Collider2D, Vector2, bool> overlaps)
        {
            List<RaycastHit2D> hits = new List<RaycastHit2D>();
            Vector2 dir = direction.normalized;
            if (dir == Vector2.zero || float.IsInfinity(distance)) distance = dir == Vector2.zero ? 0 : 10000f;
            int steps = Math.Max(1, (int)Math.Ceiling(distance / 0.02f));
            foreach (Collider2D c in Live(layerMask))
            {
                for (int i = 0; i <= (distance > 0 ? steps : 0); i++)
                {
                    float d = distance * i / steps;
                    Vector2 p = origin + dir * d;
                    if (!overlaps(c, p)) continue;
                    Vector2 cc = c.bounds.center;
                    hits.Add(new RaycastHit2D { collider = c, distance = d, fraction = distance > 0 ? d / distance : 0, centroid = p, point = c.OverlapPoint(p) ? p : (Vector2)c.bounds.ClosestPoint(p), normal = (p - cc).normalized });
                    break;
                }
            }
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            return hits.ToArray();
        }

        public static RaycastHit2D[] CircleCastAll(Vector2 origin, float radius, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
            => Sweep(origin, direction, distance, layerMask, (c, p) => c.Overlaps(p, radius));
        public static RaycastHit2D CircleCast(Vector2 origin, float radius, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        { var h = CircleCastAll(origin, radius, direction, distance, layerMask); return h.Length > 0 ? h[0] : default; }
        public static RaycastHit2D[] BoxCastAll(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
            => Sweep(origin, direction, distance, layerMask, (c, p) => c.OverlapsBox(p, size, angle));
        public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        { var h = BoxCastAll(origin, size, angle, direction, distance, layerMask); return h.Length > 0 ? h[0] : default; }
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
            => Sweep(origin, direction, distance, layerMask, (c, p) => c.Overlaps(p, 0f));
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        { var h = RaycastAll(origin, direction, distance, layerMask); return h.Length > 0 ? h[0] : default; }
        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = DefaultRaycastLayers) => Raycast(start, end - start, (end - start).magnitude, layerMask);

        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
        { List<Collider2D> r = new List<Collider2D>(); foreach (Collider2D c in Live(layerMask)) if (c.Overlaps(point, radius)) r.Add(c); return r.ToArray(); }
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask = DefaultRaycastLayers) { var r = OverlapCircleAll(point, radius, layerMask); return r.Length > 0 ? r[0] : null; }
        public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask = DefaultRaycastLayers) => OverlapCircleAll(point, 0f, layerMask);
        public static Collider2D OverlapPoint(Vector2 point, int layerMask = DefaultRaycastLayers) => OverlapCircle(point, 0f, layerMask);
        public static Collider2D[] OverlapBoxAll(Vector2 point, Vector2 size, float angle, int layerMask = DefaultRaycastLayers)
        { List<Collider2D> r = new List<Collider2D>(); foreach (Collider2D c in Live(layerMask)) if (c.OverlapsBox(point, size, angle)) r.Add(c); return r.ToArray(); }
        public static Collider2D OverlapBox(Vector2 point, Vector2 size, float angle, int layerMask = DefaultRaycastLayers) { var r = OverlapBoxAll(point, size, angle, layerMask); return r.Length > 0 ? r[0] : null; }
    }
}
