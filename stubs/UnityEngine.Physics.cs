// Stand-in for Unity's physics (UnityEngine: Rigidbody, Collider, BoxCollider, SphereCollider,
// Collision, Physics, RaycastHit): bodies moved in the fixed step by velocity, gravity and drag,
// resting on static non-trigger colliders; trigger enter and exit from overlapping collider bounds;
// raycasts against collider bounds. No rotation, no collision response beyond resting.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public float drag;
        public bool useGravity = true;
        public bool isKinematic;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center;
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() is Rigidbody r && r) return r;
                return null;
            }
        }
        protected virtual Vector3 Size => Vector3.one;
        /// <summary>Axis-aligned: the size is scaled by the object's scale, rotation ignored.</summary>
        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector3 size = Vector3.Scale(Size, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
                return new Bounds(transform.TransformPoint(center), size);
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        protected override Vector3 Size => size;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        /// <summary>
        /// A sphere is handled as a box here: its size is scaled per axis, and triggers, resting
        /// and raycasts all test that box. In Unity, a sphere collider stays round, with its radius
        /// scaled by the largest axis of the object's scale.
        /// </summary>
        protected override Vector3 Size => Vector3.one * radius * 2;
    }

    public class Collision
    {
        public GameObject gameObject;
        public Collider collider;
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);
        public const int DefaultRaycastLayers = ~(1 << 2);
        private static readonly HashSet<(Collider, Collider)> sTouching = new HashSet<(Collider, Collider)>();

        internal static void Reset() { sTouching.Clear(); gravity = new Vector3(0, -9.81f, 0); }

        /// <summary>Drops the trigger contacts of an object that was deactivated or destroyed; no exit is sent.</summary>
        internal static void Forget() =>
            sTouching.RemoveWhere(p => !Usable(p.Item1) || !Usable(p.Item2));

        private static bool Usable(Collider c) => c && c.enabled && c.gameObject.activeInHierarchy;

        private static Collider[] Colliders() => Engine.Live<Collider>().Where(c => c.enabled).ToArray();

        internal static void Simulate(float dt)
        {
            Collider[] colliders = Colliders();
            foreach (Rigidbody body in Engine.Live<Rigidbody>())
            {
                if (body.isKinematic) continue;
                if (body.useGravity) body.velocity += gravity * dt;
                body.velocity *= Mathf.Clamp01(1 - body.drag * dt);
                Vector3 before = body.transform.position;
                body.transform.position = before + body.velocity * dt;
                Rest(body, before, colliders);
            }
            // Only trigger enter and exit are sent. Unity also sends OnTriggerStay on each physics
            // step while two colliders keep overlapping, and the OnCollision messages for solid
            // contacts; neither is sent here.
            Triggers(colliders);
        }

        /// <summary>A body that moved down into a static solid collider is put back on its top.</summary>
        private static void Rest(Rigidbody body, Vector3 before, Collider[] colliders)
        {
            Collider own = body.GetComponent<Collider>();
            if (own == null || !own.enabled || own.isTrigger || body.velocity.y > 0) return;
            Bounds b = own.bounds;
            float bottomBefore = b.min.y - (body.transform.position.y - before.y);
            foreach (Collider c in colliders)
            {
                if (c.isTrigger || c.attachedRigidbody != null) continue;
                Bounds g = c.bounds;
                if (!b.Intersects(g) || bottomBefore < g.max.y - 1e-3f) continue;
                body.transform.position += new Vector3(0, g.max.y - b.min.y, 0);
                body.velocity = new Vector3(body.velocity.x, 0, body.velocity.z);
                b = own.bounds;
            }
        }

        /// <summary>
        /// Enter and exit messages go to the scripts of both objects, when either has a rigidbody
        /// and they are not parts of the same one.
        /// </summary>
        private static void Triggers(Collider[] colliders)
        {
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; ++i)
                for (int j = i + 1; j < colliders.Length; ++j)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
                    if (!(a.isTrigger || b.isTrigger) || (ra == null && rb == null) || ra == rb) continue;
                    if (a.gameObject == b.gameObject || !a.bounds.Intersects(b.bounds)) continue;
                    now.Add((a, b));
                }
            foreach (var pair in sTouching.Where(p => !now.Contains(p)).ToArray()) Send(pair, "OnTriggerExit");
            foreach (var pair in now.Where(p => !sTouching.Contains(p)).ToArray()) Send(pair, "OnTriggerEnter");
            sTouching.Clear();
            sTouching.UnionWith(now.Where(p => Usable(p.Item1) && Usable(p.Item2)));
        }

        private static void Send((Collider a, Collider b) pair, string message)
        {
            if (Usable(pair.a) && Usable(pair.b)) pair.a.gameObject.SendMessage(message, pair.b, SendMessageOptions.DontRequireReceiver);
            if (Usable(pair.a) && Usable(pair.b)) pair.b.gameObject.SendMessage(message, pair.a, SendMessageOptions.DontRequireReceiver);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) => Raycast(origin, direction, out _, maxDistance, DefaultRaycastLayers);
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) => Raycast(origin, direction, out _, maxDistance, layerMask);

        /// <summary>The nearest collider on the mask whose bounds the ray enters within maxDistance.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = default;
            Ray ray = new Ray(origin, direction);
            float best = maxDistance;
            bool found = false;
            foreach (Collider c in Colliders())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (c.bounds.IntersectRay(ray, out float d) && d <= best)
                {
                    best = d;
                    found = true;
                    hit = new RaycastHit { collider = c, distance = d, point = ray.origin + ray.direction * d };
                }
            }
            return found;
        }
    }
}
