// Stand-in for the Unity engine's 3D physics as this 2D game uses it: rigidbodies that move by their velocity, trigger
// and collision contacts from collider bounds, and rays against collider bounds. Overlaps and rays are tested in x and y
// only; z is the sprites' drawing order. Nothing pushes bodies apart and there is no gravity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezePosition = 14,
        FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112,
        FreezeAll = 126
    }

    /// <summary>Each physics step a body that isn't kinematic moves by velocity * Time.deltaTime, less its frozen axes.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public RigidbodyConstraints constraints;

        internal void Move(float dt)
        {
            if (isKinematic) return;
            Vector3 v = velocity;
            if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
            if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
            if (v != Vector3.zero) transform.position += v * dt;
        }
    }

    /// <summary>A capsule along its direction axis (0 x, 1 y, 2 z): its bounds are 2 * radius across and the height long.</summary>
    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        public float height = 2;
        public int direction = 1;
        internal override Vector3 localSize
        {
            get
            {
                float across = 2 * radius, along = Math.Max(height, across);
                return new Vector3(direction == 0 ? along : across, direction == 1 ? along : across, direction == 2 ? along : across);
            }
        }
    }

    /// <summary>What OnCollisionEnter receives; the game reads nothing from it.</summary>
    public class Collision { }

    public struct Ray
    {
        internal Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        /// <summary>From the ray's origin to where it enters the collider.</summary>
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        class Contact { public Collider a, b; public bool trigger; }

        static readonly Dictionary<(int, int), Contact> contacts = new Dictionary<(int, int), Contact>();

        internal static void Reset() { contacts.Clear(); LayerMask.Reset(); }

        /// <summary>
        /// The ray hits the nearest collider on a layer of the mask whose bounds it enters within maxDistance; a collider
        /// the ray starts inside is not hit. Trigger colliders are hit too.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            bool found = false;
            foreach (Collider c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                Bounds b = c.bounds;
                if (Contains(b, ray.origin)) continue;
                if (!Enter(b, ray, out float t) || t > maxDistance || found && t >= hitInfo.distance) continue;
                hitInfo = new RaycastHit { collider = c, distance = t };
                found = true;
            }
            return found;
        }

        /// <summary>Whether a collider on a layer of the mask lies across the line from start to end.</summary>
        public static bool Linecast(Vector3 start, Vector3 end, int layerMask)
        {
            Vector3 d = end - start;
            return d.magnitude > 0 && Raycast(new Ray(start, d), out RaycastHit hit, d.magnitude, layerMask);
        }

        /// <summary>
        /// Runs after FixedUpdate: moves the bodies, then tells scripts which contacts began or ended. A pair of colliders
        /// is in contact while their bounds overlap; it counts when one of them is a trigger and one has a Rigidbody
        /// (OnTriggerEnter and OnTriggerExit), or when neither is a trigger and one has a Rigidbody that isn't kinematic
        /// (OnCollisionEnter). Colliders of the same Rigidbody don't touch. A contact that ends because a collider was
        /// disabled, deactivated or destroyed ends without OnTriggerExit, as in the engine. The messages go to the
        /// collider's object and to its Rigidbody's object when that is a parent, also to disabled scripts.
        /// </summary>
        internal static void Step(float dt)
        {
            foreach (Rigidbody r in World.ActiveComponents().OfType<Rigidbody>().ToList()) r.Move(dt);

            List<Collider> colliders = Colliders();
            var bounds = colliders.ToDictionary(c => c, c => c.bounds);
            var now = new Dictionary<(int, int), Contact>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if (ra == null && rb == null || ra != null && ra == rb) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    if (!trigger && (ra == null || ra.isKinematic) && (rb == null || rb.isKinematic)) continue;
                    if (!Overlap(bounds[a], bounds[b])) continue;
                    now[Key(a, b)] = new Contact { a = a, b = b, trigger = trigger };
                }

            var ended = new List<Contact>();
            foreach (KeyValuePair<(int, int), Contact> old in contacts)
            {
                if (now.TryGetValue(old.Key, out Contact still) && still.trigger == old.Value.trigger) continue;
                bool gone = !old.Value.a.isActiveAndEnabled || !old.Value.b.isActiveAndEnabled;
                if (old.Value.trigger && !gone && !now.ContainsKey(old.Key)) ended.Add(old.Value);
            }
            var begun = now.Where(p => !contacts.TryGetValue(p.Key, out Contact was) || was.trigger != p.Value.trigger).Select(p => p.Value).ToList();
            contacts.Clear();
            foreach (KeyValuePair<(int, int), Contact> p in now) contacts[p.Key] = p.Value;

            foreach (Contact c in ended)
            {
                World.Deliver(Receivers(c.a), "OnTriggerExit", c.b, SendMessageOptions.DontRequireReceiver);
                World.Deliver(Receivers(c.b), "OnTriggerExit", c.a, SendMessageOptions.DontRequireReceiver);
            }
            foreach (Contact c in begun)
            {
                if (c.trigger)
                {
                    World.Deliver(Receivers(c.a), "OnTriggerEnter", c.b, SendMessageOptions.DontRequireReceiver);
                    World.Deliver(Receivers(c.b), "OnTriggerEnter", c.a, SendMessageOptions.DontRequireReceiver);
                }
                else
                {
                    World.Deliver(Receivers(c.a), "OnCollisionEnter", new Collision(), SendMessageOptions.DontRequireReceiver);
                    World.Deliver(Receivers(c.b), "OnCollisionEnter", new Collision(), SendMessageOptions.DontRequireReceiver);
                }
            }
        }

        static List<Collider> Colliders() { return World.ActiveComponents().OfType<Collider>().Where(c => c.enabled).ToList(); }

        static (int, int) Key(Collider a, Collider b)
        {
            int x = a.GetInstanceID(), y = b.GetInstanceID();
            return x < y ? (x, y) : (y, x);
        }

        static IEnumerable<GameObject> Receivers(Collider c)
        {
            yield return c.gameObject;
            Rigidbody r = c.attachedRigidbody;
            if (r != null && r.gameObject != c.gameObject) yield return r.gameObject;
        }

        static bool Overlap(Bounds a, Bounds b)
        {
            Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
            return amin.x <= bmax.x && amax.x >= bmin.x && amin.y <= bmax.y && amax.y >= bmin.y;
        }

        static bool Contains(Bounds b, Vector3 p)
        {
            Vector3 min = b.min, max = b.max;
            return p.x >= min.x && p.x <= max.x && p.y >= min.y && p.y <= max.y;
        }

        /// <summary>How far along the ray it enters the box in x and y, if it does.</summary>
        static bool Enter(Bounds b, Ray ray, out float t)
        {
            float near = 0, far = float.MaxValue;
            t = 0;
            if (!Slab(ray.origin.x, ray.direction.x, b.min.x, b.max.x, ref near, ref far)) return false;
            if (!Slab(ray.origin.y, ray.direction.y, b.min.y, b.max.y, ref near, ref far)) return false;
            t = near;
            return true;
        }

        static bool Slab(float o, float d, float min, float max, ref float near, ref float far)
        {
            if (d == 0) return o >= min && o <= max;
            float t1 = (min - o) / d, t2 = (max - o) / d;
            if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
            near = Math.Max(near, t1);
            far = Math.Min(far, t2);
            return near <= far;
        }

        /// <summary>The world-axis box around a local box at center with size, scaled, turned and moved with t.</summary>
        internal static Bounds WorldBox(Transform t, Vector3 center, Vector3 size)
        {
            Quaternion q = t.rotation;
            Vector3 e = Vector3.Scale(t.lossyScale, size) * 0.5f;
            Vector3 ax = q * new Vector3(e.x, 0, 0), ay = q * new Vector3(0, e.y, 0), az = q * new Vector3(0, 0, e.z);
            Vector3 extents = new Vector3(
                Mathf.Abs(ax.x) + Mathf.Abs(ay.x) + Mathf.Abs(az.x),
                Mathf.Abs(ax.y) + Mathf.Abs(ay.y) + Mathf.Abs(az.y),
                Mathf.Abs(ax.z) + Mathf.Abs(ay.z) + Mathf.Abs(az.z));
            return new Bounds(t.position + q * Vector3.Scale(t.lossyScale, center), extents * 2);
        }
    }
}
