// Stand-in for the Unity engine: 2D physics for polygon colliders. World points are each path
// scaled and moved by the transform's x and y; line casts and polygon overlaps are computed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct ContactFilter2D
    {
        public LayerMask layerMask;
        public bool useLayerMask;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;
        public float fraction;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public class Collider2D : Behaviour
    {
        internal static readonly List<Collider2D> all = new List<Collider2D>();

        internal Collider2D() { all.Add(this); }

        internal bool Live => enabled && !destroyed && !go.isPrefab && go.activeInHierarchy;

        internal virtual List<Vector2[]> WorldPaths() => new List<Vector2[]>();

        public int OverlapCollider(ContactFilter2D contactFilter, Collider2D[] results)
        {
            int n = 0;
            all.RemoveAll(c => c.destroyed);
            foreach (Collider2D other in all)
            {
                if (n >= results.Length) break;
                if (other == this || !other.Live || contactFilter.useLayerMask && (contactFilter.layerMask & (1 << other.gameObject.layer)) == 0) continue;
                if (Physics2D.Overlap(WorldPaths(), other.WorldPaths())) results[n++] = other;
            }
            return n;
        }
    }

    public class PolygonCollider2D : Collider2D
    {
        [SerializeField] List<Vector2[]> paths = new List<Vector2[]> { new Vector2[0] };

        public int pathCount
        {
            get => paths.Count;
            set { while (paths.Count < value) paths.Add(new Vector2[0]); if (paths.Count > value) paths.RemoveRange(value, paths.Count - value); }
        }

        public void SetPath(int index, Vector2[] points) => paths[index] = (Vector2[])points.Clone();

        internal override List<Vector2[]> WorldPaths()
        {
            Vector3 p = transform.position, s = transform.lossyScale;
            // Only lossyScale and position are applied, so rotating the transform or giving the
            // collider an offset leaves the points in place; Unity's PolygonCollider2D also turns
            // its points by the transform's rotation and shifts them by its offset.
            return paths.ConvertAll(path => Array.ConvertAll(path, v => new Vector2(v.x * s.x + p.x, v.y * s.y + p.y)));
        }
    }

    public static class Physics2D
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = DefaultRaycastLayers)
        {
            RaycastHit2D[] hits = LinecastAll(start, end, layerMask);
            return hits.Length > 0 ? hits[0] : default;
        }

        /// <summary>Every collider the line meets, nearest first; a line that starts inside a polygon hits it.</summary>
        public static RaycastHit2D[] LinecastAll(Vector2 start, Vector2 end, int layerMask = DefaultRaycastLayers)
        {
            var hits = new List<RaycastHit2D>();
            Collider2D.all.RemoveAll(c => c.destroyed);
            foreach (Collider2D c in Collider2D.all)
            {
                if (!c.Live || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float best = float.PositiveInfinity;
                foreach (Vector2[] poly in c.WorldPaths())
                {
                    if (poly.Length < 3) continue;
                    if (Inside(start, poly)) { best = 0; break; }
                    for (int i = 0; i < poly.Length; i++)
                    {
                        float t = Cross(start, end, poly[i], poly[(i + 1) % poly.Length]);
                        if (t >= 0 && t < best) best = t;
                    }
                }
                if (float.IsPositiveInfinity(best)) continue;
                hits.Add(new RaycastHit2D { collider = c, fraction = best });
            }
            hits.Sort((a, b) => a.fraction.CompareTo(b.fraction));
            return hits.ToArray();
        }

        /// <summary>Where segment p1-p2 meets segment q1-q2, as a fraction of p1-p2, or -1.</summary>
        static float Cross(Vector2 p1, Vector2 p2, Vector2 q1, Vector2 q2)
        {
            Vector2 r = p2 - p1, s = q2 - q1;
            float d = r.x * s.y - r.y * s.x;
            if (Math.Abs(d) < 1e-9f) return -1;
            Vector2 qp = q1 - p1;
            float t = (qp.x * s.y - qp.y * s.x) / d, u = (qp.x * r.y - qp.y * r.x) / d;
            return t >= 0 && t <= 1 && u >= 0 && u <= 1 ? t : -1;
        }

        static bool Inside(Vector2 p, Vector2[] poly)
        {
            bool inside = false;
            for (int i = 0, j = poly.Length - 1; i < poly.Length; j = i++)
                if ((poly[i].y > p.y) != (poly[j].y > p.y) && p.x < (poly[j].x - poly[i].x) * (p.y - poly[i].y) / (poly[j].y - poly[i].y) + poly[i].x)
                    inside = !inside;
            return inside;
        }

        internal static bool Overlap(List<Vector2[]> a, List<Vector2[]> b)
        {
            foreach (Vector2[] pa in a)
                foreach (Vector2[] pb in b)
                {
                    if (pa.Length < 3 || pb.Length < 3) continue;
                    if (Inside(pa[0], pb) || Inside(pb[0], pa)) return true;
                    for (int i = 0; i < pa.Length; i++)
                        for (int j = 0; j < pb.Length; j++)
                            if (Cross(pa[i], pa[(i + 1) % pa.Length], pb[j], pb[(j + 1) % pb.Length]) >= 0) return true;
                }
            return false;
        }
    }
}
