/*
 * Plain stand-in for the Unity engine, written for this project: not Unity's code. Plain physics:
 * a flat floor at y = 0, shapes that ignore rotation and scale, falling bodies, trigger messages,
 * raycasts, and navigation agents that walk straight over the floor.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal Vector3 Center => transform.position;
        internal virtual Vector3 Extents => Vector3.zero;
        internal Vector3 Min => Center - Extents;
        internal Vector3 Max => Center + Extents;
        internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override Vector3 Extents => Vector3.one * radius;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        internal override Vector3 Extents => size / 2;
    }

    // An upright box of the controller's height and radius that Move stops on the floor.
    public class CharacterController : Collider
    {
        public float height = 2, radius = 0.5f;
        float frameTime = -1;
        Vector3 moved;

        internal override Vector3 Extents => new Vector3(radius, height / 2, radius);
        public bool isGrounded { get; private set; }
        public Vector3 velocity => moved / Time.deltaTime;

        public void Move(Vector3 motion)
        {
            var target = transform.position + motion;
            isGrounded = target.y <= height / 2 + 1e-4f;
            if (isGrounded) target.y = height / 2;
            if (frameTime != Time.time) (frameTime, moved) = (Time.time, Vector3.zero);
            moved += target - transform.position;
            transform.position = target;
        }
    }

    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity, angularVelocity;
        public bool isKinematic, useGravity = true;

        // A body of mass 1: an impulse adds to the velocity at once, a force over the frame.
        public void AddForce(Vector3 force, ForceMode mode) => velocity += force * (mode == ForceMode.Impulse ? 1 : Time.deltaTime);
        public void AddTorque(Vector3 torque) => angularVelocity += torque * Time.deltaTime;

        // Falls under gravity, moves by its velocity and comes to rest on the floor.
        internal void Move(float dt)
        {
            if (isKinematic || destroyed) return;
            if (useGravity) velocity += Physics.gravity * dt;
            var shape = GetComponent<Collider>();
            float bottom = shape == null ? 0 : shape.Min.y - transform.position.y;
            var target = transform.position + velocity * dt;
            if (target.y + bottom <= 0 && velocity.y <= 0)
                (target.y, velocity, angularVelocity) = (-bottom, Vector3.zero, Vector3.zero);
            transform.position = target;
            transform.Rotate(angularVelocity * dt * Mathf.Rad2Deg);
        }
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) => (this.origin, this.direction) = (origin, direction.normalized);
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
    }

    public static class Physics
    {
        internal static readonly Vector3 gravity = new Vector3(0, -9.81f, 0);
        internal static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        // The nearest live collider on a masked layer that the ray meets within maxDistance.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit { distance = float.MaxValue };
            foreach (var c in Colliders().Where(c => (layerMask & 1 << c.gameObject.layer) != 0))
            {
                // Near starts at 0, so a ray whose origin lies inside a box hits it at distance 0;
                // Unity's Raycast does not detect colliders that contain the origin.
                float near = 0, far = maxDistance;
                for (int i = 0; i < 3 && near <= far; i++)
                {
                    float o = ray.origin[i], d = ray.direction[i], lo = c.Min[i], hi = c.Max[i];
                    if (MathF.Abs(d) < 1e-6f) far = o < lo || o > hi ? -1 : far;
                    else (near, far) = (MathF.Max(near, MathF.Min((lo - o) / d, (hi - o) / d)), MathF.Min(far, MathF.Max((lo - o) / d, (hi - o) / d)));
                }
                if (near <= far && near < hitInfo.distance) hitInfo = new RaycastHit { collider = c, distance = near };
            }
            return hitInfo.collider != null;
        }

        static List<Collider> Colliders() => Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Collider>().Where(c => c.enabled).ToList();

        static bool Overlap(Collider a, Collider b)
        {
            if (b is SphereCollider && !(a is SphereCollider)) (a, b) = (b, a);
            if (a is SphereCollider s)
            {
                var c = s.Center;
                if (b is SphereCollider t) return (t.Center - c).magnitude < s.radius + t.radius;
                var closest = new Vector3(Math.Clamp(c.x, b.Min.x, b.Max.x), Math.Clamp(c.y, b.Min.y, b.Max.y), Math.Clamp(c.z, b.Min.z, b.Max.z));
                return (closest - c).magnitude < s.radius;
            }
            for (int i = 0; i < 3; i++)
                if (a.Min[i] >= b.Max[i] || b.Min[i] >= a.Max[i]) return false;
            return true;
        }

        // Sends OnTriggerEnter/OnTriggerExit to both objects of each pair, one a trigger, that starts or stops overlapping.
        internal static void Triggers()
        {
            var all = Colliders();
            var now = new HashSet<(Collider, Collider)>();
            // Any overlapping pair with a trigger counts here; Unity also needs a Rigidbody on one
            // of the two objects, and it sends OnTriggerStay, which this stub never does.
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                    if ((all[i].isTrigger || all[j].isTrigger) && Overlap(all[i], all[j])) now.Add((all[i], all[j]));
            foreach (var (a, b) in now.Where(p => !touching.Contains(p) && !touching.Contains((p.Item2, p.Item1))).ToList())
                Send(a, b, "OnTriggerEnter");
            foreach (var (a, b) in touching.Where(p => !now.Contains(p) && !now.Contains((p.Item2, p.Item1))).ToList())
                Send(a, b, "OnTriggerExit");
            touching = now;
        }

        static void Send(Collider a, Collider b, string message)
        {
            if (!a.Live || !b.Live) return;
            foreach (var (self, other) in new[] { (a, b), (b, a) })
                foreach (var behaviour in self.gameObject.components.OfType<MonoBehaviour>().ToList())
                    Host.Send(behaviour, message, other);
        }
    }
}

namespace UnityEngine.AI
{
    // Walks its object straight toward the destination over the floor while enabled and not stopped.
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public bool isStopped;
        Vector3? destination;

        public float remainingDistance => destination == null ? 0 : Flat(destination.Value - transform.position).magnitude;

        /// <summary>
        /// This stub always accepts the destination and returns true; Unity returns false when no
        /// path can be requested.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        static Vector3 Flat(Vector3 v) => new Vector3(v.x, 0, v.z);

        internal void Move(float dt)
        {
            if (!enabled || isStopped || destination == null) return;
            var way = Flat(destination.Value - transform.position);
            // Only the position changes, at full speed at once; Unity's agent by default also
            // turns the object toward its motion and speeds up by its acceleration.
            transform.position += way.magnitude <= speed * dt ? way : way.normalized * speed * dt;
        }
    }
}
