// Stand-in for the Unity engine: 3D physics. Colliders are boxes turned and scaled by their
// transform; rays, box and sphere queries, trigger and collision messages each physics step, and
// rigidbodies that fall, take forces and stop rather than move into a solid collider.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
    public enum CollisionFlags { None }

    public class PhysicMaterial : Object { }

    public class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent) { var rb = t.GetComponent<Rigidbody>(); if (rb != null) return rb; }
                return null;
            }
        }

        internal virtual Vector3 LocalCenter => Vector3.zero;
        internal virtual Vector3 LocalSize => Vector3.one;
        internal bool Live => enabled && !destroyed && !go.isPrefab && go.activeInHierarchy;

        internal Box WorldBox(Vector3 shift)
        {
            Transform t = transform;
            Quaternion r = t.rotation;
            Vector3 s = t.lossyScale, size = LocalSize;
            return new Box
            {
                c = t.TransformPoint(LocalCenter) + shift,
                a0 = r * Vector3.right, a1 = r * Vector3.up, a2 = r * Vector3.forward,
                h = new Vector3(Math.Abs(size.x * s.x), Math.Abs(size.y * s.y), Math.Abs(size.z * s.z)) / 2
            };
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override Vector3 LocalCenter => center;
        internal override Vector3 LocalSize => size;
    }

    /// <summary>A box of radius × 2 by height by radius × 2; Move moves its transform.</summary>
    public class CharacterController : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2;

        internal override Vector3 LocalCenter => center;
        /// <summary>
        /// Unity's controller is a capsule. As a box, its corners reach past the capsule's rounded
        /// ends, so queries and contacts can find it where Unity would not.
        /// </summary>
        internal override Vector3 LocalSize => new Vector3(radius * 2, height, radius * 2);

        public CollisionFlags Move(Vector3 motion)
        {
            // No colliders are consulted and the result is always None, so the controller passes
            // through walls and floors. Unity's Move stops and slides along them and reports which
            // sides were touched.
            transform.position += motion;
            return CollisionFlags.None;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1;
        public bool isKinematic;
        internal Vector3 acceleration;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            if (isKinematic) return;
            switch (mode)
            {
                case ForceMode.Force: acceleration += force / mass; break;
                case ForceMode.Acceleration: acceleration += force; break;
                case ForceMode.Impulse: velocity += force / mass; break;
                case ForceMode.VelocityChange: velocity += force; break;
            }
        }

        public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) => AddForce(transform.rotation * force, mode);
    }

    public class Collision
    {
        public Vector3 relativeVelocity;
        public Collider collider;
    }

    /// <summary>An oriented box: centre, axes and half sizes.</summary>
    internal struct Box
    {
        public Vector3 c, a0, a1, a2, h;

        Vector3 Axis(int i) => i == 0 ? a0 : i == 1 ? a1 : a2;

        public Vector3 Min { get { Vector3 e = Extent; return c - e; } }
        public Vector3 Max { get { Vector3 e = Extent; return c + e; } }

        Vector3 Extent => new Vector3(
            Math.Abs(a0.x) * h.x + Math.Abs(a1.x) * h.y + Math.Abs(a2.x) * h.z,
            Math.Abs(a0.y) * h.x + Math.Abs(a1.y) * h.y + Math.Abs(a2.y) * h.z,
            Math.Abs(a0.z) * h.x + Math.Abs(a1.z) * h.y + Math.Abs(a2.z) * h.z);

        float Radius(Vector3 l) => h.x * Math.Abs(Vector3.Dot(a0, l)) + h.y * Math.Abs(Vector3.Dot(a1, l)) + h.z * Math.Abs(Vector3.Dot(a2, l));

        /// <summary>Overlap by separating axes; boxes that only touch do not overlap.</summary>
        public bool Overlaps(Box o)
        {
            Vector3 mn = Min, mx = Max, omn = o.Min, omx = o.Max;
            if (mx.x <= omn.x || omx.x <= mn.x || mx.y <= omn.y || omx.y <= mn.y || mx.z <= omn.z || omx.z <= mn.z) return false;
            Vector3 d = o.c - c;
            for (int i = 0; i < 15; i++)
            {
                Vector3 l = i < 3 ? Axis(i) : i < 6 ? o.Axis(i - 3) : Vector3.Cross(Axis((i - 6) / 3), o.Axis((i - 6) % 3));
                if (l.sqrMagnitude < 1e-6f) continue;
                l = l.normalized;
                if (Math.Abs(Vector3.Dot(d, l)) >= Radius(l) + o.Radius(l) - 1e-4f) return false;
            }
            return true;
        }

        public bool Overlaps(Vector3 p, float r)
        {
            Vector3 d = p - c, closest = c;
            for (int i = 0; i < 3; i++) closest += Axis(i) * Mathf.Clamp(Vector3.Dot(d, Axis(i)), -h[i], h[i]);
            return (p - closest).sqrMagnitude < r * r;
        }

        /// <summary>Distance along the ray to the box, or -1; a ray that starts inside misses.</summary>
        public float Ray(Vector3 o, Vector3 dir)
        {
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float p = Vector3.Dot(o - c, Axis(i)), v = Vector3.Dot(dir, Axis(i));
                if (Math.Abs(v) < 1e-9f) { if (Math.Abs(p) > h[i]) return -1; continue; }
                float t1 = (-h[i] - p) / v, t2 = (h[i] - p) / v;
                if (t1 > t2) (t1, t2) = (t2, t1);
                tmin = Math.Max(tmin, t1);
                tmax = Math.Min(tmax, t2);
                if (tmin > tmax) return -1;
            }
            return tmin < 0 ? -1 : tmin;
        }
    }

    public static class Physics
    {
        public const int AllLayers = ~0;
        public const int DefaultRaycastLayers = ~(1 << 2);

        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        static readonly List<Collider> colliders = new List<Collider>();
        static readonly List<Rigidbody> bodies = new List<Rigidbody>();
        static readonly bool[,] ignored = new bool[32, 32];
        static Dictionary<(Collider, Collider), bool> contacts = new Dictionary<(Collider, Collider), bool>();

        internal static void Added(Component c)
        {
            if (c is Collider col) colliders.Add(col);
            if (c is Rigidbody rb) bodies.Add(rb);
        }

        internal static void Reset()
        {
            colliders.Clear(); bodies.Clear(); contacts.Clear(); Collider2D.all.Clear();
            Array.Clear(ignored, 0, ignored.Length);
            gravity = new Vector3(0, -9.81f, 0);
        }

        static List<Collider> Live()
        {
            colliders.RemoveAll(c => c.destroyed);
            return colliders.FindAll(c => c.Live);
        }

        static bool Hits(Collider c, int mask, QueryTriggerInteraction q)
            => (mask & (1 << c.gameObject.layer)) != 0 && (!c.isTrigger || q != QueryTriggerInteraction.Ignore);

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) { ignored[layer1, layer2] = ignore; ignored[layer2, layer1] = ignore; }
        public static bool GetIgnoreLayerCollision(int layer1, int layer2) => ignored[layer1, layer2];

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
            => Raycast(new Ray(origin, direction), out _, maxDistance, layerMask, q);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
        {
            hitInfo = default;
            float best = maxDistance;
            bool hit = false;
            foreach (Collider c in Live())
            {
                if (!Hits(c, layerMask, q)) continue;
                float d = c.WorldBox(Vector3.zero).Ray(ray.origin, ray.direction);
                if (d < 0 || d > best) continue;
                best = d;
                hit = true;
                hitInfo = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
            }
            return hit;
        }

        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask = AllLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
        {
            var box = new Box { c = center, a0 = orientation * Vector3.right, a1 = orientation * Vector3.up, a2 = orientation * Vector3.forward, h = halfExtents };
            return Live().FindAll(c => Hits(c, layerMask, q) && c.WorldBox(Vector3.zero).Overlaps(box)).ToArray();
        }

        public static Collider[] OverlapBox(Vector3 center, Vector3 halfExtents) => OverlapBox(center, halfExtents, Quaternion.identity);

        public static bool CheckBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
            => OverlapBox(center, halfExtents, orientation, layerMask, q).Length > 0;

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
            => Live().FindAll(c => Hits(c, layerMask, q) && c.WorldBox(Vector3.zero).Overlaps(position, radius)).ToArray();

        /// <summary>Whether two colliders can touch: other objects, layers not ignored, not parts of one body.</summary>
        static bool Pass(Collider a, Collider b, Dictionary<Collider, Rigidbody> body)
            => a != b && a.gameObject != b.gameObject && !ignored[a.gameObject.layer, b.gameObject.layer]
               && (body[a] == null || body[a] != body[b]);

        /// <summary>One physics step: bodies move, then contacts are found and reported.</summary>
        internal static void Step()
        {
            List<Collider> live = Live();
            var body = new Dictionary<Collider, Rigidbody>();
            foreach (Collider c in live) body[c] = c.attachedRigidbody;
            var now = new Dictionary<(Collider, Collider), Vector3>();
            bodies.RemoveAll(b => b.destroyed);

            foreach (Rigidbody rb in bodies.ToArray())
            {
                if (rb.isKinematic || rb.go.isPrefab || !rb.go.activeInHierarchy) { rb.acceleration = Vector3.zero; continue; }
                // Gravity reaches each non-kinematic body and no drag slows it. Unity skips
                // gravity for a body with useGravity off and damps velocity by drag.
                rb.velocity += (gravity + rb.acceleration) * Time.fixedDeltaTime;
                rb.acceleration = Vector3.zero;
                // Each axis moves on its own, so a body slides along a floor and stops on the axis that is blocked.
                for (int axis = 0; axis < 3; axis++)
                {
                    Vector3 move = Vector3.zero;
                    float step = rb.velocity[axis] * Time.fixedDeltaTime;
                    if (step == 0) continue;
                    if (axis == 0) move.x = step; else if (axis == 1) move.y = step; else move.z = step;
                    bool blocked = false;
                    foreach (Collider own in live)
                    {
                        if (own.isTrigger || body[own] != rb) continue;
                        Box before = own.WorldBox(Vector3.zero), after = own.WorldBox(move);
                        foreach (Collider other in live)
                        {
                            if (other.isTrigger || !Pass(own, other, body)) continue;
                            Box ob = other.WorldBox(Vector3.zero);
                            if (!after.Overlaps(ob) || before.Overlaps(ob)) continue;
                            blocked = true;
                            now[Key(own, other)] = rb.velocity - (body[other]?.velocity ?? Vector3.zero);
                        }
                    }
                    // A blocked axis stays where it was and loses its velocity, with no bounce or
                    // friction, so a body can stop short of a surface by up to one step's travel.
                    // Bodies here never turn, unlike Unity's, which spin from off-centre contacts.
                    if (!blocked) rb.transform.position += move;
                    else if (axis == 0) rb.velocity.x = 0; else if (axis == 1) rb.velocity.y = 0; else rb.velocity.z = 0;
                }
            }

            var boxes = new Dictionary<Collider, Box>();
            foreach (Collider c in live) boxes[c] = c.WorldBox(Vector3.zero);
            foreach (Collider a in live)
            {
                if (!(a is CharacterController) && body[a] == null) continue;
                foreach (Collider b in live)
                {
                    if (!Pass(a, b, body) || now.ContainsKey(Key(a, b)) || !boxes[a].Overlaps(boxes[b])) continue;
                    now[Key(a, b)] = (body[a]?.velocity ?? Vector3.zero) - (body[b]?.velocity ?? Vector3.zero);
                }
            }

            var next = new Dictionary<(Collider, Collider), bool>();
            foreach (var pair in now)
            {
                var (a, b) = pair.Key;
                bool trigger = a.isTrigger || b.isTrigger;
                next[pair.Key] = trigger;
                bool entered = !contacts.ContainsKey(pair.Key);
                if (trigger)
                {
                    if (entered) Report(a, b, "OnTriggerEnter", b, a);
                    Report(a, b, "OnTriggerStay", b, a);
                }
                else
                {
                    var ab = new Collision { collider = b, relativeVelocity = pair.Value };
                    var ba = new Collision { collider = a, relativeVelocity = -pair.Value };
                    if (entered) Report(a, b, "OnCollisionEnter", ab, ba);
                    Report(a, b, "OnCollisionStay", ab, ba);
                }
            }
            foreach (var pair in contacts)
            {
                var (a, b) = pair.Key;
                // Only trigger pairs get an exit message. When a collision contact ends, Unity
                // sends OnCollisionExit, which this stub never sends.
                if (next.ContainsKey(pair.Key) || !pair.Value || a.destroyed || b.destroyed || !a.Live || !b.Live) continue;
                Report(a, b, "OnTriggerExit", b, a);
            }
            contacts = next;
        }

        static (Collider, Collider) Key(Collider a, Collider b) => a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a);

        /// <summary>Sends to each collider's object and to its body's object; disabled scripts get it too.</summary>
        static void Report(Collider a, Collider b, string message, object toA, object toB)
        {
            Send(a, message, toA);
            Send(b, message, toB);
        }

        static void Send(Collider c, string message, object value)
        {
            if (c.destroyed) return;
            Engine.Send(c.gameObject, message, value, true, false);
            Rigidbody rb = c.attachedRigidbody;
            if (rb != null && rb.gameObject != c.gameObject) Engine.Send(rb.gameObject, message, value, true, false);
        }
    }
}
