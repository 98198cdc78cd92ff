// A stand-in for the Unity engine: plain box physics with no gravity, axis-aligned boxes only.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionY = 4,
        FreezePositionZ = 8,
        FreezePosition = 14,
        FreezeRotation = 112,
        FreezeAll = 126
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public RigidbodyConstraints constraints;

        /// <summary>
        /// A continuous force on a body of mass 1.
        /// </summary>
        public void AddForce(Vector3 force)
        {
            velocity += force * Time.deltaTime;
        }

        internal void Keep()
        {
            for (int axis = 0; axis < 3; axis++)
            {
                // Only the position bits 2, 4 and 8 are read, and each zeroes the velocity on its
                // axis. The rotation bits have no effect, since bodies in this stub have no
                // angular motion, unlike Unity's.
                if (((int)constraints & (2 << axis)) != 0)
                {
                    velocity[axis] = 0;
                }
            }
        }
    }

    public class Collider : Component
    {
        [SerializeField] private bool isEnabled = true;

        public bool isTrigger;

        public bool enabled
        {
            get { return isEnabled; }
            set { isEnabled = value; }
        }

        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.GetComponent<Rigidbody>();
                    if (rb != null)
                    {
                        return rb;
                    }
                }
                return null;
            }
        }

        internal virtual void Bounds(out Vector3 min, out Vector3 max)
        {
            min = max = transform.position;
        }

        public Vector3 ClosestPoint(Vector3 position)
        {
            Bounds(out Vector3 min, out Vector3 max);
            // The point is clamped to the axis-aligned bounds, which matches Unity only for
            // unrotated boxes. Unity clamps to the collider's own rotated shape.
            return new Vector3(Math.Clamp(position.x, min.x, max.x), Math.Clamp(position.y, min.y, max.y), Math.Clamp(position.z, min.z, max.z));
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        /// <summary>
        /// The box that the transform's scale and rotation give, made axis-aligned.
        /// </summary>
        internal override void Bounds(out Vector3 min, out Vector3 max)
        {
            Quaternion rotation = transform.rotation;
            Vector3 middle = transform.TransformPoint(center);
            Vector3 half = Vector3.Scale(size, transform.lossyScale) * 0.5f;
            Vector3 extent = Vector3.zero;
            Vector3[] axes = { Vector3.right, Vector3.up, new Vector3(0, 0, 1) };
            for (int i = 0; i < 3; i++)
            {
                Vector3 along = rotation * axes[i] * half[i];
                extent += new Vector3(Math.Abs(along.x), Math.Abs(along.y), Math.Abs(along.z));
            }
            min = middle - extent;
            max = middle + extent;
        }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }

        public GameObject gameObject
        {
            get { return collider.gameObject; }
        }
    }

    /// <summary>
    /// Only the collider and distance are kept, whereas Unity's hit also carries the point, the
    /// normal and more.
    /// </summary>
    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        private const float touching = 1e-3f;
        internal static Dictionary<(Collider, Collider), bool> contacts = new Dictionary<(Collider, Collider), bool>();

        private static float Overlap(Collider a, Collider b, out int axis)
        {
            a.Bounds(out Vector3 aMin, out Vector3 aMax);
            b.Bounds(out Vector3 bMin, out Vector3 bMax);
            float least = float.MaxValue;
            axis = 0;
            for (int i = 0; i < 3; i++)
            {
                float o = Math.Min(aMax[i], bMax[i]) - Math.Max(aMin[i], bMin[i]);
                if (o < least)
                {
                    least = o;
                    axis = i;
                }
            }
            return least;
        }

        /// <summary>
        /// One fixed step: bodies move by their velocity, solid pairs are pushed apart (the body side
        /// moves), then Enter, Stay and Exit messages go to both sides of every pair that changed.
        /// </summary>
        internal static void Step()
        {
            List<Rigidbody> bodies = World.Live<Rigidbody>().ToList();
            foreach (Rigidbody rb in bodies)
            {
                rb.Keep();
                rb.transform.position += rb.velocity * Time.deltaTime;
            }
            List<Collider> colliders = World.Live<Collider>().Where(c => c.enabled).ToList();
            List<Collider> moving = colliders.Where(c => c.attachedRigidbody != null).ToList();
            foreach (Collider a in moving.Where(c => !c.isTrigger))
            {
                Rigidbody body = a.attachedRigidbody;
                foreach (Collider b in colliders.Where(c => !c.isTrigger && c.attachedRigidbody != body))
                {
                    float overlap = Overlap(a, b, out int axis);
                    if (overlap > 0)
                    {
                        float side = Math.Sign(a.transform.position[axis] - b.transform.position[axis]);
                        Vector3 push = Vector3.zero;
                        push[axis] = (side == 0 ? 1 : side) * overlap;
                        // Only a's body is moved, by the full overlap. If b has a body too, b
                        // stays where it is, whereas Unity's solver shares the separation between
                        // two dynamic bodies.
                        body.transform.position += push;
                        if (body.velocity[axis] * push[axis] < 0)
                        {
                            Vector3 v = body.velocity;
                            v[axis] = 0;
                            body.velocity = v;
                        }
                    }
                }
            }
            Dictionary<(Collider, Collider), bool> now = new Dictionary<(Collider, Collider), bool>();
            foreach (Collider a in moving)
            {
                foreach (Collider b in colliders)
                {
                    if (b.attachedRigidbody == a.attachedRigidbody || now.ContainsKey((b, a)))
                    {
                        continue;
                    }
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (Overlap(a, b, out int axis) > (trigger ? 1e-4f : -touching))
                    {
                        now[(a, b)] = trigger;
                    }
                }
            }
            Dictionary<(Collider, Collider), bool> before = contacts;
            contacts = now;
            foreach (KeyValuePair<(Collider, Collider), bool> pair in now)
            {
                Send(pair.Key, pair.Value, before.ContainsKey(pair.Key) ? "Stay" : "Enter");
            }
            foreach (KeyValuePair<(Collider, Collider), bool> pair in before)
            {
                if (!now.ContainsKey(pair.Key))
                {
                    Send(pair.Key, pair.Value, "Exit");
                }
            }
        }

        private static void Send((Collider a, Collider b) pair, bool trigger, string phase)
        {
            GameObject a = pair.a.gameObject;
            GameObject b = pair.b.gameObject;
            if (!a.inScene || !b.inScene || !a.activeInHierarchy || !b.activeInHierarchy)
            {
                return;
            }
            if (trigger)
            {
                World.SendToObject(a, "OnTrigger" + phase, pair.b);
                World.SendToObject(b, "OnTrigger" + phase, pair.a);
            }
            else
            {
                World.SendToObject(a, "OnCollision" + phase, new Collision { collider = pair.b });
                World.SendToObject(b, "OnCollision" + phase, new Collision { collider = pair.a });
            }
        }

        /// <summary>
        /// The nearest collider along the ray, triggers included; colliders that hold the origin are
        /// skipped.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit)
        {
            hit = RaycastAll(origin, direction, float.MaxValue).OrderBy(h => h.distance).FirstOrDefault();
            return hit.collider != null;
        }

        /// <summary>
        /// Every collider the ray enters within maxDistance, triggers included; colliders that hold
        /// the origin are skipped.
        /// </summary>
        public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            direction = direction.normalized;
            foreach (Collider c in World.Live<Collider>().Where(c => c.enabled))
            {
                c.Bounds(out Vector3 min, out Vector3 max);
                float enter = 0;
                float exit = float.MaxValue;
                bool inside = true;
                for (int i = 0; i < 3; i++)
                {
                    inside &= origin[i] >= min[i] && origin[i] <= max[i];
                    if (Math.Abs(direction[i]) < 1e-6f)
                    {
                        if (origin[i] < min[i] || origin[i] > max[i])
                        {
                            exit = -1;
                        }
                        continue;
                    }
                    float t1 = (min[i] - origin[i]) / direction[i];
                    float t2 = (max[i] - origin[i]) / direction[i];
                    enter = Math.Max(enter, Math.Min(t1, t2));
                    exit = Math.Min(exit, Math.Max(t1, t2));
                }
                // Hits are tested against the axis-aligned bounds, so a rotated box can be hit
                // sooner and at a shorter distance than in Unity, which tests the rotated box
                // itself.
                if (!inside && enter <= exit && enter <= maxDistance)
                {
                    hits.Add(new RaycastHit { collider = c, distance = enter });
                }
            }
            return hits.ToArray();
        }
    }
}
