// Stand-in for the engine's physics, a plain one: the world is a flat floor at y = 0. Bodies move by
// their velocity and gravity and rest on the floor; raycasts hit active BoxColliders as axis-aligned
// boxes; contacts between objects are handed in by the start (Engine.Touch / Engine.Part).
using System;

namespace UnityEngine
{
    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool isKinematic;
        public bool useGravity = true;
        public float mass = 1f;

        public Vector3 position { get => transform.position; set => transform.position = value; }

        /// <summary>
        /// Unity queues forces for its next physics step and the fixed timestep; this stub changes
        /// velocity at once, scaled by Time.deltaTime at the call.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) => velocity += Change(force, mode);
        public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) => AddForce(transform.rotation * force, mode);
        public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) => angularVelocity += Change(torque, mode);

        Vector3 Change(Vector3 v, ForceMode mode)
        {
            float dt = Time.deltaTime;
            switch (mode)
            {
                case ForceMode.Force: return v * (dt / mass);
                case ForceMode.Acceleration: return v * dt;
                case ForceMode.Impulse: return v / mass;
                default: return v;
            }
        }

        internal void Step(float dt)
        {
            if (isKinematic || dt <= 0f) return;
            if (useGravity) velocity += Physics.gravity * dt;
            var p = transform.position + velocity * dt;
            // Unity has no built-in floor; this stub clamps every body to y = 0 and zeroes its
            // downward speed there.
            if (p.y < 0f) { p.y = 0f; if (velocity.y < 0f) velocity.y = 0f; }
            transform.position = p;
            if (angularVelocity != Vector3.zero) transform.rotation = Quaternion.Euler(angularVelocity * (Mathf.Rad2Deg * dt)) * transform.rotation;
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;
        /// <summary>The body that this collider moves with: its own object's or a parent's.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody>() is Rigidbody rb) return rb;
                return null;
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
    }

    public class CapsuleCollider : Collider { }

    public class CharacterController : Collider
    {
        public bool isGrounded { get; private set; }
        public Vector3 velocity { get; private set; }
        internal int movedFrame = -1;

        /// <summary>Moves by the delta and rests on the floor.</summary>
        public void Move(Vector3 motion)
        {
            // Unity's Move returns CollisionFlags and is blocked by other colliders; this one
            // returns nothing and stops only at the y = 0 floor.
            var p = transform.position + motion;
            movedFrame = Time.frameCount;
            isGrounded = p.y <= 0f;
            if (isGrounded) p.y = 0f;
            if (Time.deltaTime > 0f) velocity = (p - transform.position) / Time.deltaTime;
            transform.position = p;
        }
    }

    public class Collision
    {
        public Collider collider { get; }
        public GameObject gameObject => collider.gameObject;
        internal Collision(Collider other) { collider = other; }
    }

    public class ControllerColliderHit
    {
        public Collider collider { get; }
        public CharacterController controller { get; }
        public GameObject gameObject => collider.gameObject;
        internal ControllerColliderHit(Collider other, CharacterController controller) { collider = other; this.controller = controller; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;
        public Transform transform => collider?.transform;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

        public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity);
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) => Raycast(ray.origin, ray.direction, out hit, maxDistance);

        /// <summary>Hits the nearest active BoxCollider, taken as an axis-aligned box around its center.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
        {
            hit = default;
            direction = direction.normalized;
            float best = maxDistance;
            foreach (var go in Engine.objects)
            {
                if (go.isAsset || !go.activeInHierarchy || !(go.GetComponent<BoxCollider>() is BoxCollider box) || !box.enabled) continue;
                // Unity scales and rotates a box collider with its transform; here center and size
                // are used unscaled and unrotated.
                var c = go.transform.position + box.center;
                var min = c - box.size / 2f; var max = c + box.size / 2f;
                float tNear = 0f, tFar = best;
                var n = Vector3.zero;
                bool missed = false;
                for (int axis = 0; axis < 3 && !missed; axis++)
                {
                    float o = Get(origin, axis), d = Get(direction, axis), lo = Get(min, axis), hi = Get(max, axis);
                    if (Math.Abs(d) < 1e-8f) { missed = o < lo || o > hi; continue; }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    float sign = -1f;
                    if (t1 > t2) { (t1, t2) = (t2, t1); sign = 1f; }
                    if (t1 > tNear) { tNear = t1; n = Vector3.zero; Set(ref n, axis, sign); }
                    tFar = Math.Min(tFar, t2);
                    missed = tNear > tFar;
                }
                if (missed || tNear > best || tNear <= 0f) continue;
                best = tNear;
                hit = new RaycastHit { point = origin + direction * tNear, normal = n, distance = tNear, collider = box };
            }
            return hit.collider != null;
        }

        static float Get(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;
        static void Set(ref Vector3 v, int axis, float value) { if (axis == 0) v.x = value; else if (axis == 1) v.y = value; else v.z = value; }
    }
}
