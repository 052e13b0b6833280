// Stand-in for UnityEngine.Rigidbody, ForceMode and RigidbodyConstraints: a body that moves by its velocity each
// fixed step (gravity unless kinematic, forces gathered by AddForce and applied at the step, angular drag, frozen
// axes). There is no collision response: bodies pass through each other and only report the overlap.
using System;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        private float massValue = 1f;
        /// <summary>
        /// Angular drag is fixed at Unity's default of 0.05, and this stub has no property to
        /// change it, unlike Unity's Rigidbody.
        /// </summary>
        private const float angularDragValue = 0.05f;
        private bool useGravityValue = true;
        private bool isKinematicValue;
        private RigidbodyConstraints constraintsValue = RigidbodyConstraints.None;
        [NonSerialized] private Vector3 velocityValue;
        [NonSerialized] private Vector3 angularVelocityValue;
        [NonSerialized] private Vector3 pendingVelocity;
        [NonSerialized] private Vector3 pendingAngular;
        [NonSerialized] internal Vector3 stepDisplacement;

        public Vector3 velocity
        {
            get { return velocityValue; }
            set { velocityValue = Freeze(value, 0); }
        }

        /// <summary>Radians per second about each world axis.</summary>
        public Vector3 angularVelocity
        {
            set { angularVelocityValue = Freeze(value, 3); }
        }

        public float mass
        {
            set { massValue = Math.Max(1E-07f, value); }
        }

        public bool useGravity
        {
            get { return useGravityValue; }
            set { useGravityValue = value; }
        }

        public bool isKinematic
        {
            get { return isKinematicValue; }
            set { isKinematicValue = value; }
        }

        public RigidbodyConstraints constraints
        {
            set { constraintsValue = value; }
        }

        public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }

        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematicValue) return;
            pendingVelocity += Change(force, mode);
        }

        public void AddTorque(Vector3 torque)
        {
            if (isKinematicValue) return;
            pendingAngular += Change(torque, ForceMode.Force);
        }

        public void MoveRotation(Quaternion rot) { transform.rotation = rot; }

        private Vector3 Change(Vector3 f, ForceMode mode)
        {
            float dt = Time.fixedDeltaTime;
            switch (mode)
            {
                case ForceMode.Impulse: return f / massValue;
                case ForceMode.VelocityChange: return f;
                case ForceMode.Acceleration: return f * dt;
                default: return f * (dt / massValue);
            }
        }

        /// <summary>Zeroes the frozen axes: position axes from bit 1, rotation axes from bit 4.</summary>
        private Vector3 Freeze(Vector3 v, int shift)
        {
            int c = (int)constraintsValue >> (shift + 1);
            if ((c & 1) != 0) v.x = 0f;
            if ((c & 2) != 0) v.y = 0f;
            if ((c & 4) != 0) v.z = 0f;
            return v;
        }

        internal bool IsLive { get { return !destroyed && !isAssetFlag && gameObject != null && gameObject.activeInHierarchy; } }

        /// <summary>One fixed step: forces, gravity, angular drag, then the move.</summary>
        internal void Integrate(float dt)
        {
            stepDisplacement = Vector3.zero;
            if (isKinematicValue)
            {
                pendingVelocity = pendingAngular = Vector3.zero;
                return;
            }
            Vector3 v = velocityValue + pendingVelocity;
            if (useGravityValue) v += Physics.gravity * dt;
            velocityValue = Freeze(v, 0);
            Vector3 w = (angularVelocityValue + pendingAngular) * Mathf.Clamp01(1f - angularDragValue * dt);
            // Spin is capped at 7 rad/s, which is Unity's default maximum angular velocity, but
            // here the cap cannot be raised.
            w = Vector3.ClampMagnitude(w, 7f);
            angularVelocityValue = Freeze(w, 3);
            pendingVelocity = pendingAngular = Vector3.zero;

            stepDisplacement = velocityValue * dt;
            if (stepDisplacement != Vector3.zero) transform.position += stepDisplacement;
            float angle = angularVelocityValue.magnitude * dt * Mathf.Rad2Deg;
            if (angle > 1E-05f) transform.rotation = Quaternion.AngleAxis(angle, angularVelocityValue) * transform.rotation;
        }

        internal override void EngineAwake() { PhysicsWorld.bodies.Add(this); }
        internal override void EngineDestroy() { PhysicsWorld.bodies.Remove(this); }
    }

    public enum ForceMode
    {
        Force = 0,
        Impulse = 1,
        VelocityChange = 2,
        Acceleration = 5
    }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0,
        FreezePositionX = 2,
        FreezePositionZ = 8
    }
}
