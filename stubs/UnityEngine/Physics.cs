// Stand-in for UnityEngine.Physics, Ray, RaycastHit, Collision and ContactPoint: ray and sphere
// queries over the enabled colliders of active objects (a ray that starts inside a collider does not hit it,
// triggers are hit as by Unity's default), with layer masks by the objects' layers.
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Physics
    {
        public const int IgnoreRaycastLayer = 1 << 2;
        public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
        public const int AllLayers = ~0;

        private static readonly Vector3 defaultGravity = new Vector3(0f, -9.81f, 0f);
        private static Vector3 gravityValue = defaultGravity;

        static Physics()
        {
            Engine.ResetHooks.Add(() => gravityValue = defaultGravity);
        }

        /// <summary>
        /// Gravity can only be read in this stub, unlike Unity, where Physics.gravity can also be
        /// set.
        /// </summary>
        public static Vector3 gravity
        {
            get { return gravityValue; }
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, DefaultRaycastLayers);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            if (dir == Vector3.zero || maxDistance < 0f) return false;
            bool found = false;
            foreach (Collider c in PhysicsWorld.colliders.Live())
            {
                if (!c.IsLive || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float distance;
                if (!c.WorldShape().Raycast(origin, dir, maxDistance, out distance)) continue;
                if (found && distance >= hitInfo.distance) continue;
                found = true;
                hitInfo = new RaycastHit(c, origin + dir * distance, distance);
            }
            return found;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return OverlapSphere(position, radius, AllLayers);
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            Shape sphere = Shape.Sphere(position, radius);
            List<Collider> result = new List<Collider>();
            foreach (Collider c in PhysicsWorld.colliders.Live())
            {
                if (!c.IsLive || (layerMask & (1 << c.gameObject.layer)) == 0) continue;
                if (Shape.Overlap(sphere, c.WorldShape())) result.Add(c);
            }
            return result.ToArray();
        }
    }

    public struct Ray
    {
        private Vector3 originValue;
        private Vector3 directionValue;

        public Ray(Vector3 origin, Vector3 direction)
        {
            originValue = origin;
            directionValue = direction.normalized;
        }

        public Vector3 origin
        {
            get { return originValue; }
        }

        public Vector3 direction
        {
            get { return directionValue; }
        }
    }

    public struct RaycastHit
    {
        private Collider colliderValue;
        private Vector3 pointValue;
        private float distanceValue;

        internal RaycastHit(Collider collider, Vector3 point, float distance)
        {
            colliderValue = collider;
            pointValue = point;
            distanceValue = distance;
        }

        public Collider collider { get { return colliderValue; } }
        public Vector3 point { get { return pointValue; } }
        public float distance { get { return distanceValue; } }
    }

    /// <summary>What OnCollisionEnter is given: the other collider, its object, and where they touch.</summary>
    public class Collision
    {
        private readonly Collider colliderValue;
        private readonly ContactPoint[] contactPoints;

        internal Collision(Collider other, ContactPoint[] contacts)
        {
            colliderValue = other;
            contactPoints = contacts;
        }

        public Collider collider { get { return colliderValue; } }

        public ContactPoint[] contacts { get { return contactPoints; } }
    }

    public struct ContactPoint
    {
        private Vector3 pointValue;

        internal ContactPoint(Vector3 point)
        {
            pointValue = point;
        }

        public Vector3 point { get { return pointValue; } }
    }
}
