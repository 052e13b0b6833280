// Stand-in for UnityEngine.Collider, SphereCollider, CapsuleCollider, BoxCollider and PhysicMaterial: plain
// shapes in world space (the centre through the transform, the radius scaled by the largest scale component, a
// box as the axis-aligned box around its turned, scaled self), which the stand-in physics queries and steps.
using System;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public abstract class Collider : Component
    {
        private bool enabledValue = true;
        private bool isTriggerValue;

        public bool enabled
        {
            get { return enabledValue; }
            set { enabledValue = value; }
        }

        public bool isTrigger
        {
            get { return isTriggerValue; }
            set { isTriggerValue = value; }
        }

        public PhysicMaterial material
        {
            // The material is discarded in this stub, while Unity keeps the assigned material on
            // the collider.
            set { }
        }

        /// <summary>The Rigidbody on this object or the nearest parent that has one.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.gameObject.GetComponent<Rigidbody>();
                    if (rb != null) return rb;
                }
                return null;
            }
        }

        internal abstract Shape WorldShape();

        internal bool IsLive
        {
            get { return enabledValue && !destroyed && !isAssetFlag && gameObject != null && gameObject.activeInHierarchy; }
        }

        internal static float MaxScale(Transform t)
        {
            Vector3 s = t.lossyScale;
            return Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
        }

        internal override void EngineAwake() { PhysicsWorld.colliders.Add(this); }
        internal override void EngineDestroy() { PhysicsWorld.colliders.Remove(this); }
    }

    public class SphereCollider : Collider
    {
        private Vector3 centerValue = Vector3.zero;
        private float radiusValue = 0.5f;

        public Vector3 center
        {
            get { return centerValue; }
            set { centerValue = value; }
        }

        public float radius
        {
            get { return radiusValue; }
            set { radiusValue = value; }
        }

        internal override Shape WorldShape()
        {
            return Shape.Sphere(transform.TransformPoint(centerValue), radiusValue * MaxScale(transform));
        }
    }

    public class CapsuleCollider : Collider
    {
        private Vector3 centerValue = Vector3.zero;
        private float radiusValue = 0.5f;
        private float heightValue = 2f;
        private int directionValue = 1;

        public Vector3 center
        {
            get { return centerValue; }
            set { centerValue = value; }
        }

        public float radius
        {
            get { return radiusValue; }
            set { radiusValue = value; }
        }

        public float height
        {
            get { return heightValue; }
            set { heightValue = value; }
        }

        internal override Shape WorldShape()
        {
            Transform t = transform;
            // The radius here is scaled by the largest of all three scale components, while Unity
            // uses only the two across the capsule's axis.
            float r = radiusValue * MaxScale(t);
            Vector3 axis = directionValue == 0 ? Vector3.right : (directionValue == 2 ? Vector3.forward : Vector3.up);
            float half = Math.Max(0f, heightValue * Math.Abs(t.lossyScale[Mathf.Clamp(directionValue, 0, 2)]) * 0.5f - r);
            Vector3 c = t.TransformPoint(centerValue);
            Vector3 worldAxis = t.rotation * axis;
            return Shape.Capsule(c - worldAxis * half, c + worldAxis * half, r);
        }
    }

    public class BoxCollider : Collider
    {
        private Vector3 centerValue = Vector3.zero;
        private Vector3 sizeValue = Vector3.one;

        public Vector3 center
        {
            get { return centerValue; }
            set { centerValue = value; }
        }

        public Vector3 size
        {
            get { return sizeValue; }
            set { sizeValue = value; }
        }

        internal override Shape WorldShape()
        {
            Transform t = transform;
            Vector3 half = Vector3.Scale(sizeValue, t.lossyScale) * 0.5f;
            Quaternion q = t.rotation;
            Vector3 ax = q * new Vector3(half.x, 0f, 0f), ay = q * new Vector3(0f, half.y, 0f), az = q * new Vector3(0f, 0f, half.z);
            // A turned box becomes the axis-aligned box that holds it, so queries can hit its
            // empty corners; Unity tests against the turned box itself.
            Vector3 extents = new Vector3(
                Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
                Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y),
                Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
            return Shape.Box(t.TransformPoint(centerValue), extents);
        }
    }

    /// <summary>A physic material: there is no collision response to use it.</summary>
    public class PhysicMaterial : Object
    {
        public PhysicMaterial() { }
    }
}
