// Stand-in for the Unity engine's physics and camera, plain: colliders are axis-aligned boxes,
// rigidbodies move by their velocity (no gravity, no response), and a rigidbody's box meeting
// another box sends the trigger and collision messages. Raycasts skip triggers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool isTrigger;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
        internal virtual (Vector3 min, Vector3 max) Box => (transform.position, transform.position);
        internal bool Usable => m_Enabled && !destroyed && gameObject.activeInHierarchy && gameObject.inScene;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal override (Vector3 min, Vector3 max) Box
        {
            // The box ignores the transform's rotation and scale, whereas a Unity BoxCollider
            // turns and scales with its transform, so here only position, center and size set the
            // bounds.
            get { var c = transform.position + center; return (c - size / 2, c + size / 2); }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        /// <summary>A force on a body of mass 1, applied over one physics step of 0.02 s.</summary>
        public void AddForce(Vector3 force) => velocity += force * 0.02f;
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public Collider collider;
        public ContactPoint[] contacts;
    }

    public static class Physics
    {
        internal static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        static IEnumerable<Collider> All() => Host.Live().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.Usable);

        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            float best = maxDistance;
            foreach (var c in All().Where(c => !c.isTrigger))
            {
                var (min, max) = c.Box;
                if (Slab(ray, min, max, out float d) && d <= best)
                {
                    best = d;
                    hit = new RaycastHit { collider = c, point = ray.GetPoint(d) };
                }
            }
            return hit.collider != null;
        }

        static bool Slab(Ray ray, Vector3 min, Vector3 max, out float near)
        {
            // near starts at 0, so a ray whose origin lies inside a box hits that box at distance
            // 0, unlike Unity, where a raycast does not detect a collider that contains its
            // origin.
            near = 0;
            float far = float.MaxValue;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f) { if (o[i] < lo[i] || o[i] > hi[i]) return false; continue; }
                float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius) =>
            All().Where(c =>
            {
                var (min, max) = c.Box;
                return (Vector3.Max(min, Vector3.Min(position, max)) - position).magnitude <= radius;
            }).ToArray();

        static bool Overlap(Collider a, Collider b, out Vector3 point)
        {
            var (amin, amax) = a.Box; var (bmin, bmax) = b.Box;
            var lo = Vector3.Max(amin, bmin); var hi = Vector3.Min(amax, bmax);
            point = (lo + hi) / 2;
            return lo.x <= hi.x && lo.y <= hi.y && lo.z <= hi.z;
        }

        /// <summary>Moves the rigidbodies, then sends OnTriggerEnter/Stay/Exit and OnCollisionEnter.</summary>
        internal static void Step(List<GameObject> live)
        {
            var bodies = live.SelectMany(g => g.components.OfType<Rigidbody>()).ToList();
            // Kinematic bodies are never moved here, even with a velocity set, and every other
            // body moves by velocity times Time.deltaTime with no gravity or mass.
            foreach (var rb in bodies.Where(b => !b.isKinematic)) rb.transform.position += rb.velocity * Time.deltaTime;
            var colliders = live.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.Usable).ToList();
            var now = new HashSet<(Collider, Collider)>();
            foreach (var a in colliders.Where(c => c.attachedRigidbody != null))
                foreach (var b in colliders)
                {
                    if (a == b || a.attachedRigidbody == b.attachedRigidbody) continue;
                    var key = b.attachedRigidbody != null && b.GetHashCode() < a.GetHashCode() ? (b, a) : (a, b);
                    if (now.Contains(key) || !Overlap(a, b, out var point)) continue;
                    now.Add(key);
                    bool was = contacts.Contains(key);
                    if (a.isTrigger || b.isTrigger) Send(was ? "OnTriggerStay" : "OnTriggerEnter", a, b, x => x);
                    else if (!was && (!a.attachedRigidbody.isKinematic || (b.attachedRigidbody != null && !b.attachedRigidbody.isKinematic)))
                        Send("OnCollisionEnter", a, b, x => new Collision { collider = x, contacts = new[] { new ContactPoint { point = point } } });
                }
            foreach (var (a, b) in contacts.Where(k => !now.Contains(k)))
                if ((a.isTrigger || b.isTrigger) && a.Usable && b.Usable) Send("OnTriggerExit", a, b, x => x);
            contacts.Clear();
            contacts.UnionWith(now);
        }

        static void Send(string message, Collider a, Collider b, Func<Collider, object> arg)
        {
            foreach (var (self, other) in new[] { (a, b), (b, a) })
            {
                if (!self.Usable || !other.Usable) continue;
                Host.Message(self.gameObject, message, arg(other), false);
                var rb = self.attachedRigidbody;
                if (rb != null && rb.gameObject != self.gameObject) Host.Message(rb.gameObject, message, arg(other), false);
            }
        }
    }

    /// <summary>An orthographic view: a screen pixel maps to a point on the camera's plane, and the
    /// ray runs along the camera's forward.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

        float Scale => 2 * orthographicSize / Screen.height;

        public Ray ScreenPointToRay(Vector3 pos) => new Ray(
            transform.position + transform.right * ((pos.x - Screen.width / 2f) * Scale) + transform.up * ((pos.y - Screen.height / 2f) * Scale),
            transform.forward);

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            var d = world - transform.position;
            return new Vector3(Screen.width / 2f + Vector3.Dot(d, transform.right) / Scale,
                Screen.height / 2f + Vector3.Dot(d, transform.up) / Scale, Vector3.Dot(d, transform.forward));
        }
    }
}
