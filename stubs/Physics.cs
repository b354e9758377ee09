// Stand-in for the Unity engine's physics and navigation, so the game's scripts run on .NET here.
// Not the engine's code: plain axis-aligned collider boxes, ray casts against them, a character
// controller with the ground at y = 0, rigidbodies that move by their velocity, and a navigation
// agent that walks straight toward its destination.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Vector3 center = Vector3.zero;

        protected abstract Vector3 LocalSize { get; }

        /// <summary>Axis-aligned box in world space (rotation is not applied).</summary>
        public Bounds bounds
        {
            get { return new Bounds(transform.TransformPoint(center), Vector3.Scale(transform.lossyScale, LocalSize)); }
        }

        public Rigidbody attachedRigidbody { get { return GetComponent<Rigidbody>(); } }
    }

    public sealed class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        protected override Vector3 LocalSize { get { return size; } }
    }

    public sealed class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;

        protected override Vector3 LocalSize { get { return new Vector3(radius * 2f, Mathf.Max(height, radius * 2f), radius * 2f); } }
    }

    public sealed class CharacterController : Collider
    {
        public float radius = 0.5f;
        public float height = 2f;

        public bool isGrounded { get; private set; }

        protected override Vector3 LocalSize { get { return new Vector3(radius * 2f, height, radius * 2f); } }

        /// <summary>Moves by the motion; the ground at y = 0 stops it and makes it grounded.</summary>
        public void Move(Vector3 motion)
        {
            Vector3 p = transform.position + motion;
            isGrounded = p.y <= 0f;
            if (isGrounded) p.y = 0f;
            transform.position = p;
        }
    }

    public sealed class Rigidbody : Component
    {
        public Vector3 velocity = Vector3.zero;

        public void AddForce(Vector3 force) { velocity += force; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;

        public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
    }

    public sealed class Collision
    {
        readonly Collider other;

        internal Collision(Collider other) { this.other = other; }

        public GameObject gameObject { get { return other.gameObject; } }
    }

    public static class Physics
    {
        /// <summary>The enabled colliders on active objects of the scene.</summary>
        internal static IEnumerable<Collider> Colliders()
        {
            return EngineHost.SceneObjects().Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed);
        }

        /// <summary>Every enabled collider the ray meets within the distance, in no set order; a
        /// collider that holds the ray's origin is not met, as in the engine.</summary>
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity)
        {
            var hits = new List<RaycastHit>();
            foreach (var c in Colliders())
                if (!c.bounds.Contains(ray.origin) && c.bounds.IntersectRay(ray, out float distance) && distance <= maxDistance)
                    hits.Add(new RaycastHit { collider = c, distance = distance, point = ray.GetPoint(distance) });
            return hits.ToArray();
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            var hits = RaycastAll(new Ray(origin, direction), maxDistance);
            hitInfo = hits.OrderBy(h => h.distance).FirstOrDefault();
            return hits.Length > 0;
        }

        /// <summary>One frame of motion: rigidbodies by their velocity, agents toward their destinations.</summary>
        internal static void Step()
        {
            foreach (var go in EngineHost.SceneObjects().Where(g => g.activeInHierarchy))
                foreach (var c in go.components.ToArray())
                {
                    if (c is Rigidbody body) go.transform.position += body.velocity * Time.deltaTime;
                    if (c is NavMeshAgent agent && agent.enabled) agent.Step();
                }
        }
    }

    /// <summary>Walks its transform straight toward the destination at its speed while enabled and not stopped.</summary>
    public sealed class NavMeshAgent : Behaviour
    {
        Vector3? target;

        public float speed = 3.5f;

        public bool isStopped;

        public Vector3 destination
        {
            get { return target ?? transform.position; }
            set { target = value; }
        }

        public void SetDestination(Vector3 target) { destination = target; }

        [System.Obsolete("use isStopped")]
        public void Stop() { isStopped = true; }

        [System.Obsolete("use isStopped")]
        public void Resume() { isStopped = false; }

        internal void Step()
        {
            if (isStopped || !target.HasValue) return;
            Vector3 way = target.Value - transform.position;
            float step = speed * Time.deltaTime;
            if (way.magnitude <= step)
            {
                transform.position = target.Value;
                return;
            }
            transform.position += way.normalized * step;
            Vector3 flat = new Vector3(way.x, 0f, way.z);
            if (flat.sqrMagnitude > 0f) transform.rotation = Quaternion.LookRotation(flat);
        }
    }
}
