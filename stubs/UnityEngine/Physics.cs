// Stand-in for Unity's 2D physics: box, circle and polygon colliders in world space, overlap tests
// and trigger messages. Shapes are tested geometrically; there are no bodies or forces.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Collider2D starts as a trigger here, unlike Unity, where a new collider is not a trigger
    /// until isTrigger is set.
    /// </summary>
    public struct LayerMask
    {
        /// <summary>The game's layer names (its project settings); 5, 8, 9, 12, 13 and 14 are used by number.</summary>
        static readonly string[] names =
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
            "Core", "Craft", "Body", "BodyUp", "CraftDown", "Entry", "Plane", "BodyDown", "Edge", "Shielter"
        };
        public int value;
        public static int NameToLayer(string name) => Array.IndexOf(names, name);
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
    }

    public abstract class Collider2D : Behaviour
    {
        public Vector2 offset;
        public bool isTrigger = true;
        /// <summary>The shape's outline in world space (a circle gives none).</summary>
        internal abstract Vector2[] WorldPoints();
        internal Vector2 World(Vector2 local) => transform.TransformPoint(local + offset);
        public bool OverlapPoint(Vector2 p) => Physics2D.Overlaps(this, p, 0);
    }

    public sealed class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override Vector2[] WorldPoints()
        {
            float x = size.x / 2, y = size.y / 2;
            return new[] { World(new Vector2(-x, -y)), World(new Vector2(x, -y)), World(new Vector2(x, y)), World(new Vector2(-x, y)) };
        }
    }

    public sealed class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override Vector2[] WorldPoints() => null;
        internal float WorldRadius => radius * Math.Max(Math.Abs(transform.lossyScale.x), Math.Abs(transform.lossyScale.y));
    }

    public sealed class PolygonCollider2D : Collider2D
    {
        public Vector2[] points = { new Vector2(-0.5f, -0.5f), new Vector2(0.5f, -0.5f), new Vector2(0.5f, 0.5f), new Vector2(-0.5f, 0.5f) };
        internal override Vector2[] WorldPoints() => points.Select(World).ToArray();
    }

    public static class Physics2D
    {
        /// <summary>
        /// The default mask of -1 takes every layer, Ignore Raycast included, unlike Unity, whose
        /// default mask skips that layer; trigger and solid colliders are returned alike.
        /// </summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = -1)
            => Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0 && Overlaps(c, point, radius)).ToArray();

        static List<Collider2D> Colliders()
            => Engine.roots.ToArray().SelectMany(Engine.Tree).Where(g => g.activeInHierarchy)
                     .SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled && !c.destroyed).ToList();

        /// <summary>Does the collider touch the circle (a point when radius is 0)?</summary>
        internal static bool Overlaps(Collider2D c, Vector2 p, float r)
        {
            if (c is CircleCollider2D cc) return Vector2.Distance(c.World(Vector2.zero), p) <= cc.WorldRadius + r;
            Vector2[] poly = c.WorldPoints();
            return Inside(poly, p) || (r > 0 && EdgeDistance(poly, p) <= r);
        }

        static bool Touch(Collider2D a, Collider2D b)
        {
            if (a is CircleCollider2D ca) return Overlaps(b, a.World(Vector2.zero), ca.WorldRadius);
            if (b is CircleCollider2D) return Touch(b, a);
            Vector2[] pa = a.WorldPoints(), pb = b.WorldPoints();
            if (pa.Any(p => Inside(pb, p)) || pb.Any(p => Inside(pa, p))) return true;
            for (int i = 0; i < pa.Length; i++)
                for (int j = 0; j < pb.Length; j++)
                    if (Cross(pa[i], pa[(i + 1) % pa.Length], pb[j], pb[(j + 1) % pb.Length])) return true;
            return false;
        }

        static bool Inside(Vector2[] poly, Vector2 p)
        {
            bool inside = false;
            for (int i = 0, j = poly.Length - 1; i < poly.Length; j = i++)
                if ((poly[i].y > p.y) != (poly[j].y > p.y)
                    && p.x < (poly[j].x - poly[i].x) * (p.y - poly[i].y) / (poly[j].y - poly[i].y) + poly[i].x)
                    inside = !inside;
            return inside;
        }

        static float EdgeDistance(Vector2[] poly, Vector2 p)
        {
            float best = float.MaxValue;
            for (int i = 0; i < poly.Length; i++)
            {
                Vector2 a = poly[i], b = poly[(i + 1) % poly.Length], ab = b - a;
                float len = ab.x * ab.x + ab.y * ab.y;
                float t = len == 0 ? 0 : Math.Clamp(((p.x - a.x) * ab.x + (p.y - a.y) * ab.y) / len, 0, 1);
                best = Math.Min(best, Vector2.Distance(p, a + ab * t));
            }
            return best;
        }

        static bool Cross(Vector2 a, Vector2 b, Vector2 c, Vector2 d)
        {
            float Side(Vector2 p, Vector2 q, Vector2 r) => (q.x - p.x) * (r.y - p.y) - (q.y - p.y) * (r.x - p.x);
            return Side(a, b, c) * Side(a, b, d) < 0 && Side(c, d, a) * Side(c, d, b) < 0;
        }

        /// <summary>Sends OnTriggerEnter2D to both objects of each pair that began to overlap this frame;
        /// only pairs where a side has a script that takes the message are tested.</summary>
        internal static void Triggers(HashSet<(Collider2D, Collider2D)> touching)
        {
            // Pairs are tested whatever isTrigger says and with no Rigidbody2D involved, unlike
            // Unity, which sends OnTriggerEnter2D only when one collider of the pair is a trigger
            // and a rigidbody takes part.
            var all = Colliders();
            var receivers = all.Where(c => c.gameObject.components.Any(m => m is MonoBehaviour && Engine.Method(m.GetType(), "OnTriggerEnter2D", 1) != null)).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            foreach (var a in receivers)
                foreach (var b in all)
                {
                    if (a.gameObject == b.gameObject) continue;
                    var key = a.id < b.id ? (a, b) : (b, a);
                    if (!now.Contains(key) && Touch(a, b)) now.Add(key);
                }
            foreach (var (a, b) in now)
                if (!touching.Contains((a, b)))
                {
                    if (a && b) Engine.SendAll(a.gameObject, "OnTriggerEnter2D", b);
                    if (a && b) Engine.SendAll(b.gameObject, "OnTriggerEnter2D", a);
                }
            touching.Clear();
            touching.UnionWith(now);
        }
    }
}
