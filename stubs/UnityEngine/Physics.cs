// Stand-in for the Unity engine's physics: sphere colliders, rigidbodies that move by their velocity,
// trigger and collision messages to both objects of a pair, and ray and sphere queries.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Every collider is a sphere of radius around its transform's position, with no scale or
    /// offset; in Unity the shape comes from the subclass, such as SphereCollider.
    /// </summary>
    public class Collider : Component
    {
        public float radius = 0.5f;
        public bool isTrigger;
        public bool enabled = true;

        internal bool Live => !destroyed && enabled && gameObject.activeInHierarchy;

        internal bool Touches(Vector3 centre, float otherRadius) => (centre - transform.position).magnitude < radius + otherRadius;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;

        /// <summary>
        /// Velocity changes by force times the fixed step, as Unity's default force mode does for a
        /// body of mass 1; there is no mass here.
        /// </summary>
        public void AddForce(Vector3 force)
        {
            velocity += force * Time.fixedDeltaTime;
        }

        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier)
        {
            float distance = (transform.position - explosionPosition).magnitude;
            if (distance <= explosionRadius)
                AddForce((transform.position - explosionPosition + Vector3.up * upwardsModifier).normalized * explosionForce * (1 - distance / explosionRadius));
        }
    }

    public class Collision
    {
        public Collider collider;
        public Transform transform => collider.transform;
        public GameObject gameObject => collider.gameObject;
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
        internal static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        static Collider[] Live() => Engine.Components().OfType<Collider>().Where(c => c.Live).ToArray();

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return Live().Where(c => c.Touches(position, radius)).ToArray();
        }

        /// <summary>The nearest collider the ray enters; one that holds the origin is not hit.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity)
        {
            hitInfo = default(RaycastHit);
            Vector3 d = direction.normalized;
            foreach (Collider c in Live())
            {
                Vector3 toCentre = c.transform.position - origin;
                float along = Vector3.Dot(toCentre, d), miss = toCentre.sqrMagnitude - along * along;
                if (toCentre.magnitude <= c.radius || along < 0 || miss > c.radius * c.radius)
                    continue;
                float distance = along - (float)Math.Sqrt(c.radius * c.radius - miss);
                if (distance <= maxDistance && (hitInfo.collider == null || distance < hitInfo.distance))
                    hitInfo = new RaycastHit { collider = c, distance = distance, point = origin + d * distance };
            }
            return hitInfo.collider != null;
        }

        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
        {
            return Raycast(start, end - start, out hitInfo, (end - start).magnitude);
        }

        /// <summary>One physics step: bodies move, then pairs that start, go on or stop touching get their messages.</summary>
        internal static void Step()
        {
            // Bodies move by velocity alone, with no gravity; Unity pulls non-kinematic bodies
            // down when useGravity is on, its default.
            foreach (Rigidbody body in Engine.Components().OfType<Rigidbody>().ToArray())
                if (!body.isKinematic && body.gameObject.activeInHierarchy)
                    body.transform.position += body.velocity * Time.fixedDeltaTime;
            Collider[] live = Live();
            var touching = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Length; i++)
                for (int j = i + 1; j < live.Length; j++)
                    if (live[i].Touches(live[j].transform.position, live[j].radius))
                        touching.Add((live[i], live[j]));
            foreach (var (a, b) in touching)
            {
                bool trigger = a.isTrigger || b.isTrigger;
                if (!a.Live || !b.Live)
                    continue;
                if (!contacts.Contains((a, b)))
                {
                    if (trigger)
                        Both(a, b, "OnTriggerEnter");
                    else
                    {
                        // Solid pairs get only OnCollisionEnter; Unity also sends OnCollisionStay
                        // and OnCollisionExit.
                        Send(a, "OnCollisionEnter", new Collision { collider = b });
                        Send(b, "OnCollisionEnter", new Collision { collider = a });
                    }
                }
                else if (trigger)
                    Both(a, b, "OnTriggerStay");
            }
            foreach (var (a, b) in contacts)
                if (!touching.Contains((a, b)) && (a.isTrigger || b.isTrigger) && a.Live && b.Live)
                    Both(a, b, "OnTriggerExit");
            contacts = touching;
        }

        static void Both(Collider a, Collider b, string message)
        {
            Send(a, message, b);
            Send(b, message, a);
        }

        static void Send(Collider to, string message, object other)
        {
            foreach (MonoBehaviour behaviour in to.gameObject.Behaviours())
                if (!behaviour.destroyed && to.gameObject.activeInHierarchy)
                    Engine.Call(behaviour, message, other);
        }
    }
}
