// Stand-in for Unity's physics types. There is no simulation and no contact detection: bodies move by their velocity
// in the frame step, and the host delivers trigger and collision messages. Raycasts test enabled sphere and box
// colliders by their world bounds.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public sealed class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public float mass = 1f;
        public bool isKinematic;
        [NonSerialized] internal bool sleeping;

        public Vector3 position { get { return transform.position; } set { transform.position = value; } }

        /// <summary>Adds force / mass * fixedDeltaTime to the velocity.</summary>
        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            // Unlike Unity, every mode except Force divides by mass and none scales by time, so
            // Acceleration and VelocityChange differ from Unity's. A kinematic body also takes the
            // change here, while Unity ignores forces on it.
            velocity += mode == ForceMode.Force ? force / mass * Time.fixedDeltaTime : force / mass;
            sleeping = false;
        }

        public void WakeUp() { sleeping = false; }

        public bool IsSleeping() { return sleeping; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        /// <summary>
        /// Unity also finds a Rigidbody on a parent object; this looks only on the collider's own
        /// object.
        /// </summary>
        public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }

        internal virtual bool Intersect(Ray ray, out float distance, out Vector3 normal)
        {
            distance = 0;
            normal = Vector3.zero;
            return false;
        }

        internal static float MaxScale(Vector3 s) { return Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); }
    }

    public sealed class SphereCollider : Collider
    {
        public float radius = 0.5f;
        public Vector3 center;

        internal override bool Intersect(Ray ray, out float distance, out Vector3 normal)
        {
            Vector3 c = transform.TransformPoint(center);
            float r = radius * MaxScale(transform.lossyScale);
            Vector3 oc = ray.origin - c;
            float b = Vector3.Dot(oc, ray.direction);
            float disc = b * b - (oc.sqrMagnitude - r * r);
            distance = -b - Mathf.Sqrt(Mathf.Max(disc, 0));
            normal = (ray.GetPoint(distance) - c).normalized;
            return disc >= 0 && oc.sqrMagnitude > r * r && distance >= 0;
        }
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;

        internal override bool Intersect(Ray ray, out float distance, out Vector3 normal)
        {
            Vector3 c = transform.TransformPoint(center);
            Vector3 s = transform.lossyScale;
            Vector3 half = new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), Mathf.Abs(size.z * s.z)) * 0.5f;
            float near = float.NegativeInfinity, far = float.PositiveInfinity;
            normal = Vector3.zero;
            // The box is tested as aligned to the world axes, ignoring the transform's rotation,
            // whereas Unity's box collider turns with its transform.
            for (int axis = 0; axis < 3; axis++)
            {
                float o = Get(ray.origin, axis) - Get(c, axis), d = Get(ray.direction, axis), h = Get(half, axis);
                if (Mathf.Abs(d) < 1e-9f)
                {
                    if (Mathf.Abs(o) > h) { distance = 0; return false; }
                    continue;
                }
                float t1 = (-h - o) / d, t2 = (h - o) / d;
                if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
                if (t1 > near)
                {
                    near = t1;
                    normal = Set(Vector3.zero, axis, d > 0 ? -1 : 1);
                }
                far = Mathf.Min(far, t2);
            }
            distance = near;
            return near <= far && near >= 0;
        }

        static float Get(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }

        static Vector3 Set(Vector3 v, int axis, float value)
        {
            if (axis == 0) v.x = value; else if (axis == 1) v.y = value; else v.z = value;
            return v;
        }
    }

    public class Joint : Component
    {
        public Rigidbody connectedBody;
    }

    public sealed class SpringJoint : Joint
    {
        public float spring = 10f;
        public float damper = 0.2f;
    }

    public struct ContactPoint
    {
        public ContactPoint(Vector3 point, Vector3 normal) { this.point = point; this.normal = normal; }

        public Vector3 point { get; }
        public Vector3 normal { get; }
    }

    /// <summary>What OnCollisionEnter/Exit receive; the host makes one for the other collider.</summary>
    public class Collision
    {
        public Collision(Collider collider, params ContactPoint[] contacts)
        {
            this.collider = collider;
            this.contacts = contacts ?? new ContactPoint[0];
        }

        public Collider collider { get; }
        public ContactPoint[] contacts { get; }
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
    }

    public struct Ray
    {
        Vector3 dir;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            dir = direction.normalized;
        }

        public Vector3 origin { get; set; }

        public Vector3 direction { get { return dir; } set { dir = value.normalized; } }

        public Vector3 GetPoint(float distance) { return origin + dir * distance; }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
        public Transform transform { get { return collider.transform; } }
        public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
    }

    public struct LayerMask
    {
        static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        static readonly List<string> userLayers = new List<string>();

        /// <summary>The engine's built-in layers, and user layers such as "HolePhysics" numbered from 8 in the order
        /// first asked for.</summary>
        public static int NameToLayer(string layerName)
        {
            int index = Array.IndexOf(builtIn, layerName);
            if (index >= 0 && layerName != "") return index;
            // Unity answers -1 for a layer name it does not know; this adds the name as a new
            // layer instead.
            if (!userLayers.Contains(layerName)) userLayers.Add(layerName);
            return 8 + userLayers.IndexOf(layerName);
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        static readonly HashSet<KeyValuePair<Collider, Collider>> ignored = new HashSet<KeyValuePair<Collider, Collider>>();

        internal static void Reset() { ignored.Clear(); }

        public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.PositiveInfinity); }

        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) { return Raycast(ray, out hit, maxDistance, DefaultRaycastLayers); }

        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
        {
            RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask);
            hit = hits.Length > 0 ? hits[0] : default(RaycastHit);
            return hits.Length > 0;
        }

        /// <summary>Hits on enabled sphere and box colliders of active objects, nearest first.</summary>
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy || ((1 << go.layer) & layerMask) == 0) continue;
                foreach (Collider c in go.GetComponents<Collider>())
                {
                    if (!c.enabled || !c.Intersect(ray, out float d, out Vector3 n) || d > maxDistance) continue;
                    hits.Add(new RaycastHit { point = ray.GetPoint(d), normal = n, distance = d, collider = c });
                }
            }
            // Unity's RaycastAll gives hits in no set order; here they are sorted by distance.
            return hits.OrderBy(h => h.distance).ToArray();
        }

        public static void IgnoreCollision(Collider a, Collider b) { IgnoreCollision(a, b, true); }

        public static void IgnoreCollision(Collider a, Collider b, bool ignore)
        {
            if (ignore) { ignored.Add(Pair(a, b)); }
            else ignored.Remove(Pair(a, b));
        }

        public static bool GetIgnoreCollision(Collider a, Collider b) { return ignored.Contains(Pair(a, b)); }

        static KeyValuePair<Collider, Collider> Pair(Collider a, Collider b)
        {
            return a.GetInstanceID() < b.GetInstanceID() ? new KeyValuePair<Collider, Collider>(a, b) : new KeyValuePair<Collider, Collider>(b, a);
        }
    }
}
