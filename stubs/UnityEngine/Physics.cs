// Stand-in for UnityEngine.Physics, Ray, RaycastHit, Collision, ContactPoint and LayerMask: ray and sphere
// queries over the enabled colliders of active objects (a ray that starts inside a collider does not hit it,
// triggers are hit as by Unity's default), with layer masks by the objects' layers.
using System;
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

        public static Vector3 gravity
        {
            get { return gravityValue; }
            set { gravityValue = value; }
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, DefaultRaycastLayers);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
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
                Vector3 normal;
                if (!c.WorldShape().Raycast(origin, dir, maxDistance, out distance, out normal)) continue;
                if (found && distance >= hitInfo.distance) continue;
                found = true;
                hitInfo = new RaycastHit(c, origin + dir * distance, normal, distance);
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
            set { originValue = value; }
        }

        public Vector3 direction
        {
            get { return directionValue; }
            set { directionValue = value.normalized; }
        }
    }

    public struct RaycastHit
    {
        private Collider colliderValue;
        private Vector3 pointValue;
        private Vector3 normalValue;
        private float distanceValue;

        internal RaycastHit(Collider collider, Vector3 point, Vector3 normal, float distance)
        {
            colliderValue = collider;
            pointValue = point;
            normalValue = normal;
            distanceValue = distance;
        }

        public Collider collider { get { return colliderValue; } }
        public Vector3 point { get { return pointValue; } }
        public Vector3 normal { get { return normalValue; } }
        public float distance { get { return distanceValue; } }

        /// <summary>The hit Rigidbody's transform, or the collider's when it has none.</summary>
        public Transform transform
        {
            get
            {
                if (colliderValue == null) return null;
                Rigidbody rb = colliderValue.attachedRigidbody;
                return rb != null ? rb.transform : colliderValue.transform;
            }
        }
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
        public GameObject gameObject { get { return colliderValue == null ? null : colliderValue.gameObject; } }

        public Transform transform
        {
            get
            {
                Rigidbody rb = colliderValue == null ? null : colliderValue.attachedRigidbody;
                return rb != null ? rb.transform : (colliderValue == null ? null : colliderValue.transform);
            }
        }

        public ContactPoint[] contacts { get { return contactPoints; } }
    }

    public struct ContactPoint
    {
        private Vector3 pointValue;
        private Vector3 normalValue;

        internal ContactPoint(Vector3 point, Vector3 normal)
        {
            pointValue = point;
            normalValue = normal;
        }

        public Vector3 point { get { return pointValue; } }
        public Vector3 normal { get { return normalValue; } }
    }

    /// <summary>Layer masks and the layer names: Unity's built-in ones, and those the host names (SetLayerName).</summary>
    public struct LayerMask
    {
        private static readonly string[] builtIn = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI" };
        private static readonly string[] names = new string[32];
        private int mask;

        static LayerMask()
        {
            ResetNames();
            Engine.ResetHooks.Add(ResetNames);
        }

        private static void ResetNames()
        {
            for (int i = 0; i < names.Length; i++) names[i] = i < builtIn.Length ? builtIn[i] : null;
        }

        public int value
        {
            get { return mask; }
            set { mask = value; }
        }

        public static implicit operator int(LayerMask mask) { return mask.mask; }

        public static implicit operator LayerMask(int intVal)
        {
            LayerMask m;
            m.mask = intVal;
            return m;
        }

        public static int NameToLayer(string layerName)
        {
            for (int i = 0; i < names.Length; i++)
            {
                if (names[i] != null && names[i] == layerName) return i;
            }
            return -1;
        }

        public static string LayerToName(int layer)
        {
            return layer >= 0 && layer < names.Length ? names[layer] ?? string.Empty : string.Empty;
        }

        public static int GetMask(params string[] layerNames)
        {
            int result = 0;
            foreach (string n in layerNames)
            {
                int layer = NameToLayer(n);
                if (layer >= 0) result |= 1 << layer;
            }
            return result;
        }

        /// <summary>For the host: names a layer, as the project's tag manager would.</summary>
        public static void SetLayerName(int layer, string layerName)
        {
            if (layer < 0 || layer >= names.Length) throw new ArgumentOutOfRangeException("layer");
            names[layer] = layerName;
        }
    }
}
