// Stand-in for UnityEngine.AI.NavMeshAgent, NavMeshObstacle, NavMeshPath and NavMeshPathStatus: the whole ground
// is the nav mesh and there are no obstacles to go round. An enabled agent on an active object is on the mesh;
// each frame, after Update, it walks straight (on the ground plane, keeping its height) toward its destination at
// its speed, stops once within its stopping distance (the last step may end inside it), and turns toward where it goes at its angular speed.
using System;
using UnityEngine.StandIn;

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        private static readonly Action step = Step;
        private static readonly Registry<NavMeshAgent> agents = new Registry<NavMeshAgent>(Engine.UpdateHooks, step);

        private float speedValue = 3.5f;
        private float angularSpeedValue = 120f;
        private float stoppingDistanceValue;
        private bool updateRotationValue = true;
        [NonSerialized] private bool hasPathValue;
        [NonSerialized] private Vector3 destinationValue;
        [NonSerialized] private bool stopped;

        public float speed
        {
            set { speedValue = value; }
        }

        public float stoppingDistance
        {
            get { return stoppingDistanceValue; }
            set { stoppingDistanceValue = value; }
        }

        public bool updateRotation
        {
            set { updateRotationValue = value; }
        }

        public bool isOnNavMesh { get { return isActiveAndEnabled && !destroyed; } }

        public bool isStopped { get { return stopped; } }

        public bool hasPath { get { return hasPathValue; } }

        public NavMeshPathStatus pathStatus { get { return NavMeshPathStatus.PathComplete; } }

        public Vector3 destination
        {
            get { return hasPathValue ? destinationValue : transform.position; }
            set { SetDestination(value); }
        }

        /// <summary>The distance left to the destination along the ground (0 without a path).</summary>
        public float remainingDistance
        {
            get { return hasPathValue ? Flat(destinationValue - transform.position).magnitude : 0f; }
        }

        public bool SetDestination(Vector3 target)
        {
            if (!OnMesh("SetDestination")) return false;
            destinationValue = target;
            hasPathValue = true;
            return true;
        }

        public bool CalculatePath(Vector3 targetPosition, NavMeshPath path)
        {
            if (!OnMesh("CalculatePath")) return false;
            return true;
        }

        public void Stop()
        {
            if (OnMesh("Stop")) stopped = true;
        }

        public void Resume()
        {
            if (OnMesh("Resume")) stopped = false;
        }

        public void ResetPath()
        {
            hasPathValue = false;
        }

        private bool OnMesh(string what)
        {
            if (isOnNavMesh) return true;
            Debug.LogError("\"" + what + "\" can only be called on an active agent that has been placed on a NavMesh.");
            return false;
        }

        private static Vector3 Flat(Vector3 v) { return new Vector3(v.x, 0f, v.z); }

        internal override void EngineEnable() { agents.Add(this); }

        internal override void EngineDisable()
        {
            agents.Remove(this);
            ResetPath();
        }

        internal override void EngineDestroy() { agents.Remove(this); }

        private static void Step()
        {
            float dt = Time.deltaTime;
            foreach (NavMeshAgent agent in agents.Live())
            {
                if (agent.isOnNavMesh) agent.Move(dt);
            }
        }

        private void Move(float dt)
        {
            if (!hasPathValue || stopped || dt <= 0f) return;
            Transform t = transform;
            Vector3 toGo = Flat(destinationValue - t.position);
            float distance = toGo.magnitude;
            if (distance <= stoppingDistanceValue || distance == 0f) return;
            float travel = Math.Min(speedValue * dt, distance);
            Vector3 direction = toGo / distance;
            if (travel >= distance - 1E-04f)
            {
                // arrived: exactly on the destination, so that remainingDistance is 0
                t.position = new Vector3(destinationValue.x, t.position.y, destinationValue.z);
            }
            else
            {
                t.position += direction * travel;
            }
            if (updateRotationValue)
            {
                t.rotation = Quaternion.RotateTowards(t.rotation, Quaternion.LookRotation(direction), angularSpeedValue * dt);
            }
        }
    }

    public class NavMeshObstacle : Behaviour
    {
    }

    public sealed class NavMeshPath
    {
    }

    public enum NavMeshPathStatus
    {
        PathComplete = 0,
        PathPartial = 1
    }
}
