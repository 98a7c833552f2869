// Stand-in for Unity's physics without rotation of bodies: colliders are world-space boxes and spheres (a capsule or
// character controller counts as its box), rays and sphere checks, the character controller that stops at solid
// colliders and steps up low ones, rigidbodies that fall and stop on contact, and the trigger and collision messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum QueryTriggerInteraction
    {
        UseGlobal,
        Ignore,
        Collide
    }

    [Flags]
    public enum CollisionFlags
    {
        None = 0,
        Sides = 1,
        Above = 2,
        Below = 4
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        /// <summary>
        /// Always the hit collider's own transform in this stub; Unity gives the transform of the
        /// collider's attached Rigidbody when there is one.
        /// </summary>
        public Transform transform => collider?.transform;
    }

    public class Collision
    {
        public GameObject gameObject;
        public Collider collider;
        public Transform transform => gameObject.transform;
    }

    internal struct Box
    {
        public Vector3 min, max;

        public bool Overlaps(Box o, int skipAxis = -1)
        {
            for (int a = 0; a < 3; a++)
            {
                if (a != skipAxis && (min[a] >= o.max[a] - 1e-4f || max[a] <= o.min[a] + 1e-4f))
                {
                    return false;
                }
            }
            return true;
        }
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;

        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();

        internal bool Live => isActiveAndEnabled && !_destroyed;
        internal bool Dynamic => this is CharacterController || attachedRigidbody != null;

        internal virtual Box Bounds => default(Box);

        /// <summary>
        /// Sphere colliders override this with the round test.
        /// </summary>
        internal virtual bool Touches(Box b) => Bounds.Overlaps(b);

        internal virtual bool Contains(Vector3 p) => Touches(new Box { min = p, max = p });

        /// <summary>
        /// Distance along the ray to the surface, or -1 when missed.
        /// </summary>
        internal virtual float RayDistance(Vector3 o, Vector3 d)
        {
            Box b = Bounds;
            float near = 0f, far = float.MaxValue;
            for (int a = 0; a < 3; a++)
            {
                if (Math.Abs(d[a]) < 1e-8f)
                {
                    if (o[a] < b.min[a] || o[a] > b.max[a])
                    {
                        return -1f;
                    }
                    continue;
                }
                float t1 = (b.min[a] - o[a]) / d[a], t2 = (b.max[a] - o[a]) / d[a];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far ? near : -1f;
        }

        internal static Box BoxAround(Transform t, Vector3 center, Vector3 half)
        {
            Vector3 c = t.TransformPoint(center);
            Quaternion r = t.rotation;
            Vector3 s = t.lossyScale;
            half = new Vector3(Math.Abs(half.x * s.x), Math.Abs(half.y * s.y), Math.Abs(half.z * s.z));
            Vector3 ax = r * Vector3.right, ay = r * Vector3.up, az = r * Vector3.forward;
            var e = new Vector3(
                Math.Abs(ax.x) * half.x + Math.Abs(ay.x) * half.y + Math.Abs(az.x) * half.z,
                Math.Abs(ax.y) * half.x + Math.Abs(ay.y) * half.y + Math.Abs(az.y) * half.z,
                Math.Abs(ax.z) * half.x + Math.Abs(ay.z) * half.y + Math.Abs(az.z) * half.z);
            return new Box { min = c - e, max = c + e };
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        /// <summary>
        /// A rotated box is replaced by the world-axis box that encloses it, so it reaches farther
        /// at the corners than the turned box that Unity tests.
        /// </summary>
        internal override Box Bounds => BoxAround(transform, center, size / 2f);
    }

    public class CapsuleCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;

        internal override Box Bounds
        {
            get
            {
                Vector3 c = transform.TransformPoint(center), s = transform.lossyScale;
                // The capsule always stands along world y and ignores rotation here; Unity's
                // capsule follows its direction axis and the transform's rotation.
                var e = new Vector3(radius * Math.Abs(s.x), Math.Max(height / 2f, radius) * Math.Abs(s.y), radius * Math.Abs(s.z));
                return new Box { min = c - e, max = c + e };
            }
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        private Vector3 WorldCenter => transform.TransformPoint(center);
        private float WorldRadius => radius * Math.Max(Math.Abs(transform.lossyScale.x), Math.Max(Math.Abs(transform.lossyScale.y), Math.Abs(transform.lossyScale.z)));

        internal override Box Bounds
        {
            get
            {
                Vector3 c = WorldCenter, e = Vector3.one * WorldRadius;
                return new Box { min = c - e, max = c + e };
            }
        }

        internal override bool Touches(Box b) => Physics.SphereTouches(WorldCenter, WorldRadius, b);

        internal override float RayDistance(Vector3 o, Vector3 d)
        {
            Vector3 m = o - WorldCenter;
            float bq = Vector3.Dot(m, d), c = m.sqrMagnitude - WorldRadius * WorldRadius, disc = bq * bq - c;
            return disc < 0 ? -1f : Math.Max(0f, -bq - (float)Math.Sqrt(disc));
        }
    }

    public class CharacterController : CapsuleCollider
    {
        public float stepOffset = 0.3f;

        public bool isGrounded { get; private set; }

        /// <summary>
        /// Moves axis by axis, stopping at solid colliders other than its own object's; a collider whose top is within
        /// stepOffset of the feet is stepped onto.
        /// </summary>
        public CollisionFlags Move(Vector3 motion)
        {
            var flags = CollisionFlags.None;
            Box body = Bounds;
            float lift = Physics.Solids.Where(c => !Physics.InHierarchy(c.transform, transform) && c.Bounds.Overlaps(body))
                .Select(c => c.Bounds.max.y - body.min.y).DefaultIfEmpty(0f).Max();
            if (lift > 0f && lift <= (body.max.y - body.min.y) / 2f)
            {
                transform.position += new Vector3(0, lift + 1e-3f, 0);
            }
            // Unity sweeps the capsule along the whole motion at once and slides along slopes;
            // this stub moves along x, then z, then y separately, with no slope handling.
            foreach (int a in new[] { 0, 2, 1 })
            {
                if (motion[a] == 0f)
                {
                    continue;
                }
                Box box = Bounds;
                float allowed = Physics.Sweep(box, a, motion[a], transform, out Collider blocker);
                if (blocker != null && a != 1 && blocker.Bounds.max.y - box.min.y <= stepOffset)
                {
                    transform.position += new Vector3(0, blocker.Bounds.max.y - box.min.y + 1e-3f, 0);
                    allowed = motion[a];
                }
                else if (blocker != null)
                {
                    flags |= a != 1 ? CollisionFlags.Sides : motion[a] < 0 ? CollisionFlags.Below : CollisionFlags.Above;
                }
                Vector3 p = transform.position;
                p[a] += allowed;
                transform.position = p;
            }
            isGrounded = (flags & CollisionFlags.Below) != 0;
            return flags;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float mass = 1f;
        public bool useGravity = true;
        public bool isKinematic;
        internal Vector3 _force;
        internal readonly HashSet<Collider> _contacts = new HashSet<Collider>();

        /// <summary>
        /// A force over the next physics step.
        /// </summary>
        public void AddForce(Vector3 force)
        {
            _force += force * Time.fixedDeltaTime / mass;
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        private static HashSet<(Collider trigger, Collider other)> _touching = new HashSet<(Collider, Collider)>();

        internal static IEnumerable<Collider> Solids => Engine.Components.OfType<Collider>().Where(c => c.Live && !c.isTrigger).ToArray();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            return Raycast(origin, direction, out hitInfo, float.PositiveInfinity);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance);
        }

        /// <summary>
        /// The nearest solid collider on the ray; triggers and colliders holding the origin are not hit.
        /// </summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = default(RaycastHit);
            Vector3 d = direction.normalized;
            float best = maxDistance;
            foreach (Collider c in Solids)
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0 || c.Contains(origin))
                {
                    continue;
                }
                float t = c.RayDistance(origin, d);
                if (t >= 0f && t <= best)
                {
                    best = t;
                    hitInfo = new RaycastHit { collider = c, distance = t, point = origin + d * t };
                }
            }
            return hitInfo.collider != null;
        }

        public static bool CheckSphere(Vector3 position, float radius, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            return Engine.Components.OfType<Collider>().Any(c => c.Live
                && (!c.isTrigger || queryTriggerInteraction != QueryTriggerInteraction.Ignore)
                && (layerMask & (1 << c.gameObject.layer)) != 0
                && SphereTouches(position, radius, c.Bounds));
        }

        internal static bool SphereTouches(Vector3 center, float radius, Box b)
        {
            float sq = 0f;
            for (int a = 0; a < 3; a++)
            {
                float v = Math.Max(b.min[a], Math.Min(center[a], b.max[a])) - center[a];
                sq += v * v;
            }
            return sq < radius * radius;
        }

        internal static bool InHierarchy(Transform t, Transform root)
        {
            for (; t != null; t = t.parent)
            {
                if (t == root)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// How far a box may move along one axis before a solid collider outside self stops it.
        /// </summary>
        internal static float Sweep(Box box, int axis, float delta, Transform self, out Collider blocker)
        {
            blocker = null;
            foreach (Collider c in Solids)
            {
                if (InHierarchy(c.transform, self))
                {
                    continue;
                }
                Box b = c.Bounds;
                if (!box.Overlaps(b, axis))
                {
                    continue;
                }
                if (delta > 0 && b.min[axis] >= box.max[axis] - 1e-4f && b.min[axis] - box.max[axis] < delta)
                {
                    delta = Math.Max(0f, b.min[axis] - box.max[axis]);
                    blocker = c;
                }
                else if (delta < 0 && b.max[axis] <= box.min[axis] + 1e-4f && b.max[axis] - box.min[axis] > delta)
                {
                    delta = Math.Min(0f, b.max[axis] - box.min[axis]);
                    blocker = c;
                }
            }
            return delta;
        }

        /// <summary>
        /// One physics step: bodies move and collide, then trigger enter, stay and exit are sent.
        /// </summary>
        internal static void Simulate(float dt)
        {
            foreach (Rigidbody rb in Engine.Components.OfType<Rigidbody>().Where(r => r && r.gameObject.activeInHierarchy).ToArray())
            {
                if (rb.isKinematic)
                {
                    rb._force = Vector3.zero;
                    rb._contacts.Clear();
                    continue;
                }
                rb.velocity += rb._force + (rb.useGravity ? gravity * dt : Vector3.zero);
                rb._force = Vector3.zero;
                Collider own = rb.GetComponents<Collider>().FirstOrDefault(c => c.Live && !c.isTrigger);
                if (own == null)
                {
                    rb.transform.position += rb.velocity * dt;
                    continue;
                }
                var touched = new HashSet<Collider>();
                for (int a = 0; a < 3; a++)
                {
                    float allowed = Sweep(own.Bounds, a, rb.velocity[a] * dt, rb.transform, out Collider blocker);
                    Vector3 p = rb.transform.position;
                    p[a] += allowed;
                    rb.transform.position = p;
                    if (blocker != null)
                    {
                        touched.Add(blocker);
                        Vector3 v = rb.velocity;
                        v[a] = 0f;
                        if (a == 1)
                        {
                            // Landing or hitting a ceiling also zeroes horizontal speed, so a body
                            // stops dead instead of sliding as Unity's friction would allow.
                            v.x = 0f;
                            v.z = 0f;
                        }
                        rb.velocity = v;
                    }
                }
                // Only OnCollisionEnter is sent here; Unity also sends OnCollisionStay and
                // OnCollisionExit.
                foreach (Collider other in touched.Where(c => !rb._contacts.Contains(c)))
                {
                    rb.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = other.gameObject, collider = other });
                    other.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = rb.gameObject, collider = own });
                }
                rb._contacts.RemoveWhere(c => !touched.Contains(c) && !own.Bounds.Overlaps(Grow(c.Bounds)));
                rb._contacts.UnionWith(touched);
            }
            Collider[] all = Engine.Components.OfType<Collider>().Where(c => c.Live).ToArray();
            var now = new HashSet<(Collider, Collider)>();
            foreach (Collider trigger in all.Where(c => c.isTrigger))
            {
                // Only a trigger against a solid collider counts here; Unity also sends trigger
                // messages between two triggers when one of them has a Rigidbody.
                foreach (Collider other in all.Where(c => !c.isTrigger && (c.Dynamic || trigger.Dynamic)))
                {
                    if (!InHierarchy(other.transform, trigger.transform) && !InHierarchy(trigger.transform, other.transform) && trigger.Touches(other.Bounds) && other.Touches(trigger.Bounds))
                    {
                        now.Add((trigger, other));
                    }
                }
            }
            foreach (var pair in now)
            {
                Send(pair, _touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            }
            foreach (var pair in _touching.Where(p => !now.Contains(p) && p.trigger.Live && p.other.Live))
            {
                Send(pair, "OnTriggerExit");
            }
            _touching = now;
        }

        private static Box Grow(Box b)
        {
            var e = new Vector3(0.01f, 0.01f, 0.01f);
            return new Box { min = b.min - e, max = b.max + e };
        }

        private static void Send((Collider trigger, Collider other) pair, string message)
        {
            if (pair.trigger.Live && pair.other.Live)
            {
                pair.trigger.gameObject.SendMessage(message, pair.other);
            }
            if (pair.trigger.Live && pair.other.Live)
            {
                pair.other.gameObject.SendMessage(message, pair.trigger);
            }
        }
    }
}
