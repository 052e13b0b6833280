/*
 * Attack logic for a player-side minion that reuses the enemy controller base. IsEnemyInSpotRange
 * picks the nearest enemy from the GameController's list and stores it. IsEnemyInAttackRange,
 * AttackEnemy and MoveToAttackPos all act on that stored enemy, so IsEnemyInSpotRange must be
 * called whenever a fresh target is wanted. Damage, rate and attack range are copied from the
 * BaseEnemy stats at Init, and the spot range from MinionMoveController's wanderRadius.
 */
using System.Collections.Generic;
using Enemies;
using UnityEngine;

namespace PlayerMinions
{
    public class MinionAttackController : EnemyController
    {
        private int damage;
        private float lastAttackTime;
        private float attackRate;
        private float attackRange;
        private float spotRange;

        private EnemyAnimationController animController;
        private EnemyHealthController healthController;
        private MinionMoveController moveController;
        /// <summary>
        /// Set by GetClosestEnemy and refreshed only through IsEnemyInSpotRange; AttackEnemy and
        /// MoveToAttackPos expect it to be set.
        /// </summary>
        private BaseEnemy enemyToAttack;

        public bool IsEnemyInSpotRange()
        {
            enemyToAttack = null;
            GetClosestEnemy();

            if (enemyToAttack == null)
            {
                return false;
            }
            return Vector3.Distance(enemyToAttack.transform.position, transform.position) < spotRange;
        }

        public bool IsEnemyInAttackRange()
        {
            if (enemyToAttack == null)
            {
                return false;
            }

            return Vector3.Distance(enemyToAttack.transform.position, transform.position) < attackRange;
        }

        public bool CanAttackEnemy()
        {
            // Strict cooldown: with attackRate 1.5 and the last attack at 10.0 s, this is false at
            // 11.4 and true at 11.6. A minion with no HP left never attacks.
            return (Time.time - lastAttackTime > attackRate) && healthController.CurrentHP > 0;
        }

        public void AttackEnemy()
        {
            lastAttackTime = Time.time;

            animController.PlayAnimationAttack();
            moveController.Stop();

            // Damage lands at once with no delay, before the minion turns to face the target.
            enemyToAttack.GetComponent<IHarmable>().TakeHarm(damage, 0f, false);
            transform.LookAt(enemyToAttack.transform);
        }

        public void MoveToAttackPos()
        {
            moveController.MoveTo(enemyToAttack.transform.position);
        }

        private void GetClosestEnemy()
        {
            // Linear scan for the nearest enemy by straight-line distance; on a tie the earlier
            // entry in the list wins.
            List<BaseEnemy> enemies = MapManager.Instance.GameController.Enemies;
            if (enemies.Count == 0)
            {
                enemyToAttack = null;
                return;
            }
            if (enemies.Count == 1)
            {
                enemyToAttack = enemies[0];
                return;
            }

            int index = 0;
            float distance = Vector3.Distance(transform.position, enemies[0].transform.position);
            for (int i = 1; i < enemies.Count; i++)
            {
                BaseEnemy enemy = enemies[i];
                float currDis = Vector3.Distance(transform.position, enemy.transform.position);
                if (currDis < distance)
                {
                    distance = currDis;
                    index = i;
                }
            }
            enemyToAttack = enemies[index];
        }

        public override void Init()
        {
            base.Init();
            animController = GetComponent<EnemyAnimationController>();
            healthController = GetComponent<EnemyHealthController>();
            moveController = GetComponent<MinionMoveController>();
            damage = BaseEnemy.Damage;
            // Starting the cooldown here makes a new minion wait attackRate seconds before its
            // first attack.
            lastAttackTime = Time.time;
            attackRate = BaseEnemy.AttackRate;
            attackRange = BaseEnemy.AttackRange;
            spotRange = GetComponent<MinionMoveController>().wanderRadius;
        }

        public override void Activate()
        {
            base.Activate();
        }

        public override void Deactivate()
        {
            base.Deactivate();
        }
    }
}
