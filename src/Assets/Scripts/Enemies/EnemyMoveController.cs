/*
 * Moves an enemy across the NavMesh toward the shared attack target. Init must run first: it
 * caches the target, agent and obstacle and sets the agent's stopping distance to the attack
 * range. Activate records the starting distance and sets a boosted speed. While the component is
 * enabled, UpdateSpeed checks four times a second; once enough of that distance is covered, it
 * restores normal speed and disables the component. Movement goes either straight to the target or
 * through GeneratedPath, a waypoint queue that GoToNextCorner and CheckPath consume one waypoint
 * at a time. Stop and Resume swap the agent for an obstacle and back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

namespace Enemies
{
    [RequireComponent(typeof(NavMeshAgent))]
    public class EnemyMoveController : EnemyController
    {
        [SerializeField] private float wanderTime;

        public float WanderTime { get => wanderTime; }

        protected NavMeshAgent nav;
        private NavMeshObstacle obs;
        /// <summary>
        /// Waypoint queue consumed by GoToNextCorner. It is set from outside through the property
        /// or SetNoisePathQueue.
        /// </summary>
        private Queue<Vector3> generatedPath;
        private Vector3 lastDestination;
        private AttackTarget attackTarget;
        private EnemyAnimationController animController;

        /// <summary>
        /// Distance left to cover at activation, measured to the target minus the attack range; it
        /// is the divisor of the ratio in RevertToNormalSpeed.
        /// </summary>
        private float initialDistanceToTarget;

        [SerializeField, Tooltip("When this character has this amount of distance to travel remaining, it reverts to its normal speed")]
        private float normalSpeedDistanceRatio = 0.5f;

        [SerializeField, Tooltip("Initially the character travels at the speed which is result of multiplying config speed with this rate")]
        private float initialSpeedRate = 2;

        private bool isGoingFast;

        [SerializeField] private bool moveWithNoise = true;

        private float maxDistanceFromPathNode = 5;

        public bool MoveWithNoise { set => moveWithNoise = value; }
        public NavMeshAgent Nav { get => nav; }
        public Queue<Vector3> GeneratedPath { get => generatedPath; set => generatedPath = value; }

        public override void Init()
        {
            base.Init();
            attackTarget = BaseEnemy.AttackTarget;
            nav = GetComponent<NavMeshAgent>();
            // The agent halts at attack range instead of walking into the target.
            nav.stoppingDistance = BaseEnemy.AttackRange;

            obs = GetComponent<NavMeshObstacle>();
            // Starts as an agent, not an obstacle; Stop and Resume swap the two.
            obs.enabled = false;

            animController = GetComponent<EnemyAnimationController>();
        }

        private void OnEnable()
        {
            StartCoroutine("UpdateSpeed");
        }

        private void OnDisable()
        {
            StopCoroutine("UpdateSpeed");
        }

        private IEnumerator UpdateSpeed()
        {
            bool checkSpeed = true;
            do
            {
                // Polls every 0.25 s rather than every frame, and the loop ends once
                // RevertToNormalSpeed reports normal speed.
                yield return new WaitForSeconds(0.25f);
                checkSpeed = RevertToNormalSpeed();

            } while (checkSpeed);
        }

        // method return false infers that this character is travelling at normal speed
        private bool RevertToNormalSpeed()
        {
            // Example: initial distance 20 beyond a range of 2, with ratio 0.5. At a straight-line
            // distance of 11 the ratio is (11 - 2) / 20 = 0.45, below 0.5, so speed returns to
            // MoveSpeed. Straight-line distance is used, not the remaining path length.
            float currentDistance = Vector3.Distance(transform.position, attackTarget.transform.position);
            float remainingDistanceRatio = (currentDistance - BaseEnemy.AttackRange) / initialDistanceToTarget;
            if (remainingDistanceRatio < normalSpeedDistanceRatio)
            {
                nav.speed = BaseEnemy.MoveSpeed;
                // Disabling the component runs OnDisable, which stops the UpdateSpeed coroutine.
                enabled = false;
                return false;
            }
            else
            {
                return true;
            }
        }

        public override void Activate()
        {
            base.Activate();
            obs.enabled = false;

            // record initial distance for calculation purspose
            initialDistanceToTarget = Vector3.Distance(transform.position, attackTarget.transform.position) - BaseEnemy.AttackRange;

            // Measured before enabling, because the speed check divides by this value. With the
            // default rate of 2 the enemy starts at twice its configured speed.
            nav.speed = initialSpeedRate * BaseEnemy.MoveSpeed;
            isGoingFast = true;

            // Runs OnEnable, and so starts UpdateSpeed, only if the component was disabled.
            enabled = true;
        }

        public void SetDestination()
        {
            if (nav.isOnNavMesh)
            {
                nav.SetDestination(attackTarget.transform.position);
            }
        }

        public override void Deactivate()
        {
            base.Deactivate();
            Stop();
        }

        public void WanderAround()
        {
            Resume();
            // Minimum travel for a wander leg is half the distance covered in wanderTime:
            // MoveSpeed 4 and wanderTime 3 give 6 units.
            float distanceMinToMove = BaseEnemy.MoveSpeed * wanderTime / 2;
            Vector3 destination = Vector3.zero;
            int tries = 0;
            // Draws up to ten angles in [-45, 45] degrees. A candidate closer than the minimum is
            // retried, and the tenth is used even if it is too close. The counter only advances on
            // a rejected candidate.
            do
            {
                float angle = Random.Range(0f, 45f);
                int change = Random.Range(0, 2) == 0 ? 1 : -1;
                angle *= change;
                destination = GetRandomPointInFrontOfAttackTarget(angle);
            } while (Vector3.Distance(transform.position, destination) < distanceMinToMove && ++tries < 10);
            nav.SetDestination(destination);
            animController.PlayAnimationRunning();
        }

        private Vector3 GetRandomPointInFrontOfAttackTarget(float angle)
        {
            // Points lie on a circle of radius AttackRange around the target, in its local XZ
            // plane with x mirrored. Angle 0 gives local (-AttackRange, 0, 0) and 45 gives about
            // (-0.71, 0, 0.71) times AttackRange, so results span a 90-degree arc about the
            // target's local -X axis. TransformPoint also applies the target's scale and rotation.
            float rad = angle * Mathf.PI / 180.0f;

            Vector3 localPoint = new Vector3(Mathf.Cos(rad) * BaseEnemy.AttackRange, 0,
                Mathf.Sin(rad) * BaseEnemy.AttackRange);
            return attackTarget.transform.TransformPoint(new Vector3(-localPoint.x, localPoint.y, localPoint.z));
        }

        public void Stop()
        {
            // Skipped if the agent is missing, disabled or off the NavMesh, so a repeated call
            // does nothing.
            if (nav && nav.enabled && nav.isOnNavMesh)
            {
                nav.Stop();
                nav.updateRotation = false;
                // The agent is turned off before the obstacle is turned on, and Resume reverses
                // that order, so the two are never enabled at the same time.
                nav.enabled = false;
                obs.enabled = true;
                animController.PlayAnimationIdle();
            }
        }

        public void Resume()
        {
            // Returns early if Init has not cached the agent; a dead enemy stays stopped.
            if (nav == null)
            {
                return;
            }
            if (!BaseEnemy.IsDead())
            {
                obs.enabled = false;
                nav.enabled = true;
                nav.Resume();
                nav.updateRotation = true;
            }
        }

        public void MoveToTargetPoint()
        {
            Resume();
            if (moveWithNoise)
            {
                WanderMoveTo(attackTarget.transform.position);
            }
            else
            {
                SetDestination();
            }
            animController.PlayAnimationRunning();
        }

        /// <summary>
        /// The computed path only tests reachability. The agent actually follows the first waypoint
        /// set by GoToNextCorner, or the target itself when the queue is empty. Returns false when
        /// the agent is off the NavMesh or no path is found.
        /// </summary>
        private bool WanderMoveTo(Vector3 target)
        {
            if ((nav == null && nav.enabled == false) || !nav.isOnNavMesh)
            {
                return false;
            }

            NavMeshPath path = new NavMeshPath();
            nav.destination = target;
            if (nav.CalculatePath(nav.destination, path))
            {
                lastDestination = target;
                GoToNextCorner();
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Does not call Resume; the destination is set only when a path to the target can be
        /// calculated.
        /// </summary>
        public bool MoveTo(Vector3 target)
        {
            NavMeshPath path = new NavMeshPath();
            if (nav.CalculatePath(target, path))
            {
                lastDestination = target;
                nav.SetDestination(target);
                return true;
            }
            return false;
        }

        public bool HasArrived(float threshold)
        {
            // True only when the agent is on the NavMesh and its current path has less than
            // threshold left.
            return nav.isOnNavMesh && nav.remainingDistance < threshold ? true : false;
        }

        public bool HasArrived()
        {
            // Requires exactly zero remaining distance and does not check whether the agent is on
            // the NavMesh.
            return nav.remainingDistance == 0f ? true : false;
        }

        //Check the agent to see if it is near the target 0.1 s later
        private IEnumerator CheckPath()
        {
            // Polls every 0.1 s until the agent is within 1 unit of the current waypoint with a
            // complete path, then advances once and exits. Each waypoint gets its own watcher.
            while (Application.isPlaying)
            {
                yield return new WaitForSeconds(0.1f);
                if (HasArrived(1) && nav.pathStatus != NavMeshPathStatus.PathPartial)
                {
                    GoToNextCorner();
                    break;
                }

            }
        }

        //go to next node in queue by calling move to function
        //if error then this is the last node so move to defender
        private void GoToNextCorner()
        {
            // A null or empty queue sends the agent straight to the target. A new watcher starts
            // only while waypoints remain after this one, and if the waypoint cannot be set the
            // agent heads to the target instead.
            if (this.GeneratedPath != null && this.GeneratedPath.Count > 0)
            {
                Vector3 nextCorner = this.GeneratedPath.Dequeue();
                if (this.nav.SetDestination(nextCorner))
                {
                    if (this.GeneratedPath.Count > 0)
                        this.StartCoroutine(this.CheckPath());
                }
                else
                    this.nav.SetDestination(attackTarget.transform.position);
                return;
            }
            this.nav.SetDestination(attackTarget.transform.position);
        }

        public void SetNoisePathQueue(Queue<Vector3> noisePath)
        {
            // Stores the caller's queue object itself, so waypoints dequeued here are gone for
            // every holder of that queue.
            generatedPath = noisePath;
        }
    }
}
