/*
 * Moves a player minion across the NavMesh. Init caches the agent, a reusable path and the
 * animation controller, and records the spawn position. The move calls resume the agent, set a
 * destination at the spawn height and play the running animation.
 */
using Enemies;
using UnityEngine;
using UnityEngine.AI;

namespace PlayerMinions
{
    public class MinionMoveController : EnemyController
    {
        private BaseEnemy enemyToAttack;

        private NavMeshAgent nav;
        private EnemyAnimationController animController;

        public float wanderRadius;

        private Vector3 initialPos;
        /// <summary>
        /// Reused by DoesActiveNavMeshContain, which reports whether the agent can compute a path
        /// to a point.
        /// </summary>
        private NavMeshPath path;

        public void WanderAround()
        {
            // The offset lies inside a sphere of wanderRadius; resetting y drops its vertical
            // part, so with radius 5 the horizontal step is at most 5 and often less.
            var newPos = initialPos + GetRandomPointInWanderArea();
            newPos.y = initialPos.y;
            nav.Resume();
            nav.SetDestination(newPos);
            animController.PlayAnimationRunning();
        }

        public void MoveTo(Vector3 position)
        {
            nav.Resume();
            nav.SetDestination(new Vector3(position.x, initialPos.y, position.z));
            animController.PlayAnimationRunning();
        }

        public void Stop()
        {
            nav.Stop();
        }

        private Vector3 GetRandomPointInWanderArea()
        {
            return Random.insideUnitSphere * wanderRadius;
        }

        private bool DoesActiveNavMeshContain(Vector3 point)
        {
            return nav.CalculatePath(point, path);
        }

        public override void Init()
        {
            base.Init();
            nav = GetComponent<NavMeshAgent>();
            // Agent speed comes from BaseEnemy.MoveSpeed, which is read after base.Init.
            nav.speed = BaseEnemy.MoveSpeed;
            path = new NavMeshPath();
            animController = GetComponent<EnemyAnimationController>();
            // Captured on each Init; WanderAround centers on this point, and both move calls use
            // its height.
            initialPos = transform.position;
        }

        public override void Activate()
        {
            base.Activate();
            nav.Resume();
        }

        public override void Deactivate()
        {
            base.Deactivate();
        }
    }
}
