/*
 * Central enemy component. It holds the stats, caches sibling components and passes activation on
 * to every EnemyController beneath it. Awake runs Init, which caches the attack target, animator,
 * health, decision and move components, collects skinned mesh renderers and child controllers, and
 * initialises those controllers. Activate and Deactivate must come after that, since they use the
 * cached references. Stats come from the inspector or from AssignAttributes, and CanMove is read
 * only when Activate runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using ApplicationCore.Singletons;
using Bullets;
using Interfaces;
using AI;
using UnityEngine.AI;

namespace Enemies
{
    public class BaseEnemy : MonoBehaviour, IBase, IControllable
    {
        
        #region inspector variables

        /// <summary>
        /// Set from EnemiesData in AssignAttributes and passed to EnemyFactory in Activate to
        /// choose how the enemy is placed.
        /// </summary>
        [HideInInspector]
        public int enemyId;

        [SerializeField] private EnemyType enemyType;
        [SerializeField] private string enemyName;
        [SerializeField] private int hp;
        [SerializeField] private int score;
        [SerializeField] private int damage;
        [SerializeField] private int damageToEnemy;
        [SerializeField] private float attackRange;
        [SerializeField] private float moveSpeed;
        [SerializeField] private float attackRate;
        [SerializeField] private MonsterType monsterType;

        private EnemyMoveController moveController;

        /// <summary>
        /// Copied from hp in AssignAttributes, so it keeps the starting HP while HP changes.
        /// </summary>
        [HideInInspector] public int maxHP;
        public bool isChild; // is this enemy spawnning from another
        #endregion

        #region private variables

        // Player's reference
        private AttackTarget attackTarget;

        private Animator anim;
        public EnemyHealthController healthController;
        private DecisionMakingComponent decisionMakingComponent;

        public UnityEvent onActive;
        public bool canKnockBack = true; // cant knock back when walk up to player
        /// <summary>
        /// Read only in Activate; a change takes effect on the next activation.
        /// </summary>
        private bool canMove = true;
        #endregion

        #region properties
        public EnemyType Type
        {
            get
            {
                return enemyType;
            }
        }

        public int HP
        {
            get
            {
                return hp;
            }

            set
            {
                hp = value;
            }
        }

        public int Score
        {
            get
            {
                return score;
            }

            set
            {
                score = value;
            }
        }

        public int Damage
        {
            get
            {
                return damage;
            }

            set
            {
                damage = value;
            }
        }

        public int DamageToEnemy
        {
            get
            {
                return damageToEnemy;
            }

            set
            {
                damageToEnemy = value;
            }
        }

        public float AttackRange
        {
            get
            {
                return attackRange;
            }

            set
            {
                attackRange = value;
            }
        }

        public float MoveSpeed
        {
            get
            {
                return moveSpeed;
            }

            set
            {
                moveSpeed = value;
            }
        }

        public AttackTarget AttackTarget
        {
            get
            {
                return attackTarget;
            }

            set
            {
                attackTarget = value;
            }
        }

        public MonsterType MonsterType
        {
            get
            {
                return monsterType;
            }
            set
            {
                monsterType = value;
            }
        }

        public float AttackRate
        {
            get
            {
                return attackRate;
            }
        }

        public string Name
        {
            get
            {
                return enemyName;
            }
        }

        private SkinnedMeshRenderer[] meshRenderers;

        public bool IsVisible
        {
            get
            {
                // The frustum planes are rebuilt on each read from the MainCharacter camera of the
                // MapManager singleton.
                Plane[] planes = GeometryUtility.CalculateFrustumPlanes(SingletonMonoBehaviour<MapManager>.Instance.MainCharacter.mainCamera);
                for (int i = 0; i < meshRenderers.Length; i++)
                {
                    // Disabled renderers cannot show and are skipped.
                    if (!meshRenderers[i].enabled)
                    {
                        continue;
                    }
                    
                    // Returns true at the first enabled renderer whose bounds meet the frustum;
                    // with no renderers the result is false.
                    if(GeometryUtility.TestPlanesAABB(planes, meshRenderers[i].bounds))
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        public bool CanMove
        {
            get { return canMove; }
            set { canMove = value; }
        }
        #endregion

        /// <summary>
        /// Filled by SetAllControllers with every EnemyController under this object, inactive ones
        /// included.
        /// </summary>
        List<EnemyController> controllers = new List<EnemyController>();
        private void Awake()
        {
            Init();
        }

        protected void GetReferences()
        {
            FindTarget();       // Find attack target
            anim = GetComponent<Animator>();
            healthController = GetComponent<EnemyHealthController>();
            decisionMakingComponent = GetComponent<DecisionMakingComponent>();
            moveController = GetComponent<EnemyMoveController>();
            GetAllSkinnedMeshRenderers();
        }

        private void GetAllSkinnedMeshRenderers()
        {
            List<SkinnedMeshRenderer> meshRenderersList = new List<SkinnedMeshRenderer>();
            // Without the includeInactive flag this returns only active renderers.
            meshRenderers = GetComponentsInChildren<SkinnedMeshRenderer>();

            for (int i = 0; i < meshRenderers.Length; i++)
            {
                meshRenderersList.Add(meshRenderers[i]);
                AutomaticLOD autoLod = meshRenderers[i].GetComponent<AutomaticLOD>();

                if (!autoLod)
                {
                    continue;
                }

                // Children of a renderer that has AutomaticLOD are added including inactive ones,
                // so switched-off meshes under it are also tested by IsVisible; a renderer found
                // by both searches appears twice, which only repeats a test.
                SkinnedMeshRenderer[] childrenLod = meshRenderers[i].gameObject.GetComponentsInChildren<SkinnedMeshRenderer>(true);

                meshRenderersList.AddRange(childrenLod);
            }

            meshRenderers = meshRenderersList.ToArray();
        }

        protected void FindTarget()
        {
            attackTarget = MapManager.Instance.AttackTarget;
        }

        private void InitializeVariables()
        {
            
        }

        private void CleanUp()
        {
            // Waits for the current layer 0 state plus one second; a 2.3 second clip gives 3.3
            // seconds before destruction.
            float destroyTimeWaiting = anim.GetCurrentAnimatorStateInfo(0).length + 1f;   // Make sure dead animation was finished

            Destroy(gameObject, destroyTimeWaiting);
            GetComponent<EnemyMoveController>().Deactivate();
            gameObject.GetComponent<Collider>().enabled = false;
        }

        public bool IsDead()
        {
            // Looks up EnemyHealthController on each call.
            return GetComponent<EnemyHealthController>().IsDead();
        }

        #region handling controllers
        public void SetAllControllers()
        {
            GetComponentsInChildren(true, controllers);
        }

        public void InitAllControllers()
        {
            foreach (var c in controllers)
            {
                c.Init();
            }
        }

        public void ActivateAllControllers()
        {
            foreach (var c in controllers)
            {
                c.Activate();
            }
        }

        public void DeactivateAllControllers()
        {
            foreach (var c in controllers)
            {
                c.Deactivate();
            }
        }
        #endregion
        #region Interface implementation

        /// <summary>
        /// Called from Awake; calling it again gathers and initialises every controller once more.
        /// </summary>
        public void Init()
        {
            GetReferences();
            InitializeVariables();
            SetAllControllers();
            InitAllControllers();
        }

        public void Activate()
        {
            ActivateAllControllers();
            onActive.Invoke();
            GetComponent<Animator>().enabled = true;
            // With CanMove false the agent's speed is set to 0 and its enabled state is left as it
            // is; otherwise the agent is enabled.
            if(GetComponent<NavMeshAgent>() != null)
            {
                if (!canMove)
                {
                    GetComponent<NavMeshAgent>().speed = 0;
                }
                else
                {
                    GetComponent<NavMeshAgent>().enabled = true;
                }
            }
            if(decisionMakingComponent)
            {
                decisionMakingComponent.enabled = canMove;
            }
            if(moveController)
            {
                moveController.enabled = canMove;
            }
            // The FINAL type gets a fixed pose relative to its parent, at local (0, 12.5, 20.5)
            // and pitched up 15 degrees; every other type turns to face the attack target.
            if (EnemyFactory.GetType(enemyId) != EnemyType.FINAL)
            {
                transform.LookAt(AttackTarget.transform.position);
            }
            else
            {
                transform.localPosition = new Vector3(0, 12.5f, 20.5f);
                transform.localRotation = Quaternion.Euler(-15, 0, 0);
            }
        }

        public void Deactivate()
        {
            DeactivateAllControllers();

            // Exceptions are swallowed, so when no NavMeshAgent is attached the null access ends
            // the block quietly; the decision component has been disabled before that point.
            try
            {
                if (decisionMakingComponent)
                {
                    decisionMakingComponent.enabled = false;
                }
                GetComponent<NavMeshAgent>().enabled = false;
            }
            catch(Exception)
            {
            }
        }
        #endregion

        /// <summary>
        /// Copies data-driven stats; enemyType and monsterType are left untouched and keep their
        /// inspector values.
        /// </summary>
        public void AssignAttributes(EnemiesData info)
        {
            enemyId = info.idEnemy;
            enemyName = info.name;
            hp = info.hp;
            maxHP = hp;
            score = info.score;
            damage = info.damage;
            damageToEnemy = info.damageToEnemy;
            moveSpeed = info.moveSpeed;
            attackRange = info.attackRange;
            attackRate = info.attackRate;
        }
    }
}
