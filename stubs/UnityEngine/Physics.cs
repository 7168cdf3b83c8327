// Stand-in for the engine (UnityEngine): plain physics. Bodies fall under gravity each 0.02 s step; colliders are
// boxes from their transforms; a new overlap sends OnCollisionEnter (solid: a falling body comes to rest on top) or
// OnTriggerEnter to the scripts on both objects, and the end of a trigger overlap OnTriggerExit.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        internal Vector3 m_force;

        public Vector3 velocity;
        public bool useGravity = true;
        public float mass = 1f;

        /// <summary>The force acts over the next physics step, as the engine's default force mode does.</summary>
        public void AddForce(Vector3 force) => m_force += force;
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;

        /// <summary>
        /// Every collider is tested as the axis-aligned box around its eight transformed corners,
        /// so a rotated box is larger here than the engine's exact oriented shape, and any collider
        /// that is not a BoxCollider counts as a unit cube.
        /// </summary>
        internal (Vector3 min, Vector3 max) Bounds()
        {
            BoxCollider box = this as BoxCollider;
            Vector3 c = box != null ? box.center : Vector3.zero, h = (box != null ? box.size : Vector3.one) / 2f;
            Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
            for (int i = 0; i < 8; i++)
            {
                Vector3 p = transform.TransformPoint(c + new Vector3((i & 1) == 0 ? -h.x : h.x, (i & 2) == 0 ? -h.y : h.y, (i & 4) == 0 ? -h.z : h.z));
                min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
            }
            return (min, max);
        }
    }

    /// <summary>A box in the object's own space (centre and size, size 1 by default), scaled with the object.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class Collision
    {
        public Collider collider;
        public Transform transform => collider.transform;
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit
    {
        public Transform transform;
        public float distance;
    }

    public static class Physics
    {
        const float Touch = 1e-3f, LandDepth = 0.35f;
        static HashSet<(Collider, Collider)> s_contacts = new HashSet<(Collider, Collider)>();

        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        static bool Live(Collider c) => !c.m_destroyed && c.enabled && c.gameObject.activeInHierarchy;

        internal static void Step(float dt)
        {
            foreach (Rigidbody body in Engine.s_bodies.ToArray())
            {
                if (body.m_destroyed || !body.gameObject.activeInHierarchy)
                    continue;
                body.velocity += body.m_force * (dt / body.mass);
                body.m_force = Vector3.zero;
                if (body.useGravity)
                    body.velocity += gravity * dt;
                body.transform.position += body.velocity * dt;
            }

            List<Collider> live = Engine.s_colliders.FindAll(Live);
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
                for (int j = i + 1; j < live.Count; j++)
                {
                    Collider a = live[i], b = live[j];
                    Rigidbody ra = a.GetComponent<Rigidbody>(), rb = b.GetComponent<Rigidbody>();
                    if (ra == null && rb == null || a.gameObject == b.gameObject || !Overlap(a.Bounds(), b.Bounds()))
                        continue;
                    (Collider, Collider) pair = (a, b);
                    now.Add(pair);
                    bool isNew = !s_contacts.Contains(pair);
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (isNew)
                        {
                            Engine.SendToAll(a.gameObject, "OnTriggerEnter", b);
                            Engine.SendToAll(b.gameObject, "OnTriggerEnter", a);
                        }
                        continue;
                    }
                    // Solid contacts only lift a falling body onto the top of the other box;
                    // unlike the engine's solver, nothing pushes overlapping bodies apart sideways
                    // or from below.
                    Rest(ra, a, b);
                    Rest(rb, b, a);
                    if (isNew)
                    {
                        Engine.SendToAll(a.gameObject, "OnCollisionEnter", new Collision { collider = b });
                        Engine.SendToAll(b.gameObject, "OnCollisionEnter", new Collision { collider = a });
                    }
                }
            // Only trigger overlaps send an exit message here; the engine also sends
            // OnCollisionExit, and sends OnCollisionStay and OnTriggerStay on each step while the
            // contact lasts.
            foreach ((Collider a, Collider b) in s_contacts)
                if (!now.Contains((a, b)) && (a.isTrigger || b.isTrigger) && Live(a) && Live(b))
                {
                    Engine.SendToAll(a.gameObject, "OnTriggerExit", b);
                    Engine.SendToAll(b.gameObject, "OnTriggerExit", a);
                }
            s_contacts = now;
        }

        // Touching on top counts as contact, so a body at rest stays in contact; edges that only touch on the sides do not.
        static bool Overlap((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b) =>
            a.min.x < b.max.x - Touch && b.min.x < a.max.x - Touch &&
            a.min.z < b.max.z - Touch && b.min.z < a.max.z - Touch &&
            a.min.y <= b.max.y + Touch && b.min.y <= a.max.y + Touch;

        /// <summary>A body that comes down onto a solid box rests on its top.</summary>
        static void Rest(Rigidbody body, Collider own, Collider other)
        {
            if (body == null || body.velocity.y > 0f)
                return;
            float bottom = own.Bounds().min.y, top = other.Bounds().max.y;
            if (bottom < top - LandDepth)
                return;
            body.transform.position += new Vector3(0f, top - bottom, 0f);
            body.velocity = new Vector3(body.velocity.x, 0f, body.velocity.z);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            Vector3 d = direction.normalized;
            float best = maxDistance;
            foreach (Collider c in Engine.s_colliders.FindAll(Live))
            {
                (Vector3 min, Vector3 max) = c.Bounds();
                float near = 0f, far = best;
                if (Slab(origin.x, d.x, min.x, max.x, ref near, ref far) && Slab(origin.y, d.y, min.y, max.y, ref near, ref far)
                    && Slab(origin.z, d.z, min.z, max.z, ref near, ref far) && near > 0f)
                {
                    best = near;
                    hit = new RaycastHit { transform = c.transform, distance = near };
                }
            }
            return hit.transform != null;
        }

        static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
        {
            if (Math.Abs(d) < 1e-8f)
                return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            near = Math.Max(near, Math.Min(t1, t2));
            far = Math.Min(far, Math.Max(t1, t2));
            return near <= far;
        }
    }
}
