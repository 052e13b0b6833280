using Enemies;
using PlayerMinions;
using UnityEngine;

namespace AI
{
    /// <summary>
    /// The brain of an enemy, a boss or a player's minion, each frame while enabled. An enemy in its attack range attacks
    /// whenever it can, and one that wanders (a wander time) moves about in front of the player between attacks;
    /// out of range it walks on toward the player whenever it has stopped (at a waypoint, or after a hit).
    /// A minion goes for the closest enemy within its spot range and attacks it when in reach, and wanders
    /// about its place when none is near. A boss in range (a final boss from where it stands) casts its skills in
    /// turn at its attack rate, one at a time (none while a skill keeps its hit box off), and opens its weak spot
    /// after each round of them.
    /// </summary>
    public class DecisionMakingComponent : MonoBehaviour
    {
        private BaseEnemy baseEnemy;
        private EnemyAttackController attack;
        private EnemyMoveController move;
        private MinionAttackController minionAttack;
        private MinionMoveController minionMove;
        private UnityEngine.AI.NavMeshAgent nav;
        private float nextWanderTime;
        private IBossSkill[] skills;
        private BossWeakSpot weakSpot;
        private BossSummonAnimationController summonAnimation;
        private Collider body;
        private int nextSkill;

        private void Awake()
        {
            baseEnemy = GetComponent<BaseEnemy>();
            attack = GetComponent<EnemyAttackController>();
            move = GetComponent<EnemyMoveController>();
            minionAttack = GetComponent<MinionAttackController>();
            minionMove = GetComponent<MinionMoveController>();
            nav = GetComponent<UnityEngine.AI.NavMeshAgent>();
            skills = GetComponents<IBossSkill>();
            weakSpot = GetComponentInChildren<BossWeakSpot>(true);
            summonAnimation = GetComponent<BossSummonAnimationController>();
            body = GetComponent<Collider>();
        }

        private void Update()
        {
            if (baseEnemy.IsDead())
            {
                return;
            }
            if (baseEnemy.MonsterType == MonsterType.PlayerMinion)
            {
                DecideAsMinion();
            }
            else if (skills.Length > 0 && (baseEnemy.Type == EnemyType.FINAL || attack.IsTargetInRange()))
            {
                if (attack.CanAttack() && body.enabled)
                {
                    CastNextSkill();
                }
            }
            else if (attack.IsTargetInRange())
            {
                if (attack.CanAttack())
                {
                    attack.AttackTarget();
                    nextWanderTime = Time.time + move.WanderTime;
                }
                else if (move.WanderTime > 0f && Time.time >= nextWanderTime)
                {
                    move.WanderAround();
                    nextWanderTime = Time.time + move.WanderTime;
                }
            }
            else if (!nav.enabled || move.HasArrived(nav.stoppingDistance + 0.5f))
            {
                move.MoveToTargetPoint();
            }
        }

        private void CastNextSkill()
        {
            attack.AttackTarget();
            IBossSkill skill = skills[nextSkill];
            nextSkill = (nextSkill + 1) % skills.Length;
            if (skill is SummonSkill && summonAnimation != null)
            {
                summonAnimation.PlayAnimationAttacking();
            }
            skill.CastSkill();
            if (nextSkill == 0 && weakSpot != null)
            {
                weakSpot.ActiveWeakSpot();
            }
        }

        private void DecideAsMinion()
        {
            if (!minionAttack.IsEnemyInSpotRange())
            {
                if (nav.isStopped || !nav.hasPath || nav.remainingDistance < 0.5f)
                {
                    minionMove.WanderAround();
                }
            }
            else if (!minionAttack.IsEnemyInAttackRange())
            {
                minionAttack.MoveToAttackPos();
            }
            else if (minionAttack.CanAttackEnemy())
            {
                minionAttack.AttackEnemy();
            }
        }
    }
}
