/*
 * Plays an enemy's Animator states and runs its death sequence. Init caches the Animator and
 * resets the death visuals, so it must run before any Play method. PlayAnimationDie picks one of
 * three death paths. When trLocalDieRotate is unset, it plays a plain Dead trigger. Otherwise it
 * reads EnemyHealthController.indexTypeDieBullet: the value 2 launches the body along that
 * controller's targetDir, and any other value flips a coin between a physics fling and the Dead
 * trigger. The physics paths add a Rigidbody, swap meshNeedHide and shadow for the
 * trLocalDieRotate object, and later stop horizontal drift through stopRidLan. Listeners on
 * onDieAnimComplete are raised later through CustomInvoke.
 */
using UnityEngine;
using System.Collections;
using ApplicationCore.Singletons;

namespace Enemies
{
    [RequireComponent(typeof(Animator))]
    public class EnemyAnimationController : EnemyController
    {
        [Header("On animation start")]
        public UnityEngine.Events.UnityEvent onStartAttack;
        [Header("On animation complete"), Space]
        public UnityEngine.Events.UnityEvent onDieAnimComplete;
        /// <summary>
        /// Clip names looked up through AnimatorUtilities to size the delays before the die and hit
        /// callbacks.
        /// </summary>
        private const string DIE_CLIP = "die";
        private const string HIT_CLIP = "hit"; 


        // animation parameter name
        protected const string ATTACK = "Attack";
        protected const string DEAD = "Dead";
        protected const string INTRO_TRIGGER_NAME = "IsIntro";
        protected const string DEAD1 = "Dead1";
        protected const string ENDING = "Ending";
        protected const string IS_RUNNING = "IsRunning";
        protected const string IS_HIT = "IsHit";
        protected const string IS_IN_ATTACK_LOOP = "IsInAttackLoop";

        /// <summary>
        /// Cached in Init; every Play and Set method dereferences it.
        /// </summary>
        protected Animator anim;

        /// <summary>
        /// Whether this is set selects the physics death paths; it is hidden in Init and shown only
        /// when the body is flung.
        /// </summary>
        public Transform trLocalDieRotate;
        public GameObject meshNeedHide, shadow;

        /// <summary>
        /// Assigned to the CapsuleCollider on trLocalDieRotate at death, so that object needs a
        /// CapsuleCollider.
        /// </summary>
        public PhysicMaterial physicEnemy;


        #region MonoBehaviour Implementation
        #endregion
        #region IEnemy Implementation
        public override void Init()
        {
            base.Init();

            //cache component reference
            anim = GetComponent<Animator>();

            // Restores the living look by hiding the death object and showing the normal mesh and
            // shadow, which undoes what the physics death paths switch.
            if (trLocalDieRotate != null) {
                trLocalDieRotate.gameObject.SetActive(false);
            }


            if (meshNeedHide != null) {
                meshNeedHide.SetActive(true);
            }


            if (shadow != null) {
                shadow.SetActive(true);
            }


        }
        #endregion

        #region Public Methods
        /// <summary>
        /// ATTACK is set without a parameter check, while SetInAttackLoop returns without effect
        /// when IsInAttackLoop is absent.
        /// </summary>
        public void PlayAnimationAttack()
        {
            anim.SetTrigger(ATTACK);
            SetInAttackLoop(true);
        }

        public void PlayAnimationDie() {

            // With trLocalDieRotate set, the choice depends on EnemyHealthController:
            // indexTypeDieBullet 2 launches along targetDir, and any other value goes to the
            // random single-bullet death.
            if (trLocalDieRotate != null) {
                EnemyHealthController healthController = gameObject.GetComponent<EnemyHealthController>();
                if (healthController != null) {
                    if (healthController.indexTypeDieBullet == 2) {
                        dieLauchBullet(healthController);
                    } else {
                        dieSingleBullet();
                    }
                }
            } else {
                oldDie();
            }
          
        }


        void oldDie() {
            // Returns without scheduling onDieAnimComplete when the Animator has no Dead
            // parameter.
            if (!AnimatorUtilities.HasParameter(anim, DEAD)) return;

            anim.SetTrigger(DEAD);

            if (onDieAnimComplete != null)
            {
                float wait = AnimatorUtilities.GetClipTime(anim, DIE_CLIP);
                CustomInvoke(OnDieAnimComplete, wait);
            }
        }

        public void PlayAnimationEnding()
        {
            anim.SetTrigger(ENDING);
        }

        void dieSingleBullet() {
            // Both triggers must exist because either one may be picked below.
            if (!AnimatorUtilities.HasParameter(anim, DEAD1)|| !AnimatorUtilities.HasParameter(anim, DEAD)) return;

            // Integer Range excludes its max, so this yields 0 or 1 with equal odds: 0 plays Dead1
            // with the fling, and 1 plays Dead alone.
            int newIndexDie = UnityEngine.Random.Range(0,2);
            if (newIndexDie == 0) {
                anim.SetTrigger(DEAD1);
            } else {
                anim.SetTrigger(DEAD);
            }


            if (onDieAnimComplete != null)
            {
                if (newIndexDie == 0) {
                    // The Dead1 path uses a fixed 3 seconds rather than a clip length.
                    CustomInvoke(OnDieAnimComplete, 3f);
                } else {
                    float wait = AnimatorUtilities.GetClipTime(anim, DIE_CLIP);
                    CustomInvoke(OnDieAnimComplete, wait);
                }


            }


            if (newIndexDie == 0 && trLocalDieRotate != null) {

                if (gameObject.GetComponent<Rigidbody>() == null) {
                    gameObject.AddComponent<Rigidbody>();                  
                }

                // Started by name so that the string form of StopCoroutine can cancel a previous
                // run, which leaves at most one fling coroutine.
                StopCoroutine("spSingleBullet");
                StartCoroutine("spSingleBullet");

                // Stops the spin and horizontal drift 1.5 seconds into the fling.
                Invoke("stopRidLan",1.5f);


                trLocalDieRotate.GetComponent<CapsuleCollider>().material = physicEnemy;
                trLocalDieRotate.gameObject.SetActive(true);



              
                if (meshNeedHide != null) {
                    meshNeedHide.SetActive(false);
                }


                if (shadow != null) {
                    shadow.SetActive(false);
                }

            }


        }


        /// <summary>
        /// Waits to the end of the frame, then pushes the body upward and along world +Z with a
        /// fixed force and adds a random spin.
        /// </summary>
        IEnumerator spSingleBullet() {

            yield return new WaitForEndOfFrame();

            var rid = gameObject.GetComponent<Rigidbody>();
            rid.mass = 40f;
            rid.AddForce(new Vector3(0,12000,10000));

          
            // Sign of the X torque: -1 or 1 with equal odds.
            int checkAm = UnityEngine.Random.Range(0,2) == 0 ? -1 : 1;

            // Example: with checkAm -1, a first Range of 0.5 and a scale of 0.5 × 800 = 400, the
            // torque is (-200, 0, 400). Integer Range(400, 1200) returns 400 to 1199.
            rid.AddTorque(new Vector3(UnityEngine.Random.Range(0.3f,1f) * checkAm, 0, 1) * (UnityEngine.Random.Range(0, 1f) * UnityEngine.Random.Range(400, 1200)));
          
           
        }

        /// <summary>
        /// Unlike dieSingleBullet, this path always plays Dead1 and always flings when
        /// trLocalDieRotate is set.
        /// </summary>
        void dieLauchBullet(EnemyHealthController healthControl) {
            if (!AnimatorUtilities.HasParameter(anim, DEAD1)) return;

            anim.SetTrigger(DEAD1);

            if (onDieAnimComplete != null)
            {
                CustomInvoke(OnDieAnimComplete, 3f);
            }

            if (trLocalDieRotate != null) {

                if (gameObject.GetComponent<Rigidbody>() == null) {
                    gameObject.AddComponent<Rigidbody>();
                }

                var rid = gameObject.GetComponent<Rigidbody>();
                rid.mass = 40f;
                // The horizontal push follows the shot direction stored by ForceHarm, scaled by
                // 8000, and the vertical push is 8000 to 14000 in steps of 1000. Example:
                // targetDir (0.6, 0, 0.8) gives about (4800, y, 6400).
                rid.AddForce(new Vector3(healthControl.targetDir.x * 8000f, UnityEngine.Random.Range(8, 15) * 1000f, healthControl.targetDir.z * 8000f));
                int checkAm = UnityEngine.Random.Range(0, 2) == 0 ? -1 : 1;

                rid.AddTorque(new Vector3(UnityEngine.Random.Range(0.3f, 1f) * checkAm, 0, 1) * (UnityEngine.Random.Range(0, 1f) * UnityEngine.Random.Range(100, 400)));

                Invoke("stopRidLan", UnityEngine.Random.Range(1.4f,1.7f));

                trLocalDieRotate.GetComponent<CapsuleCollider>().material = physicEnemy;


                trLocalDieRotate.gameObject.SetActive(true);

                if (meshNeedHide != null) {
                    meshNeedHide.SetActive(false);
                }


                if (shadow != null) {
                    shadow.SetActive(false);
                }
            }
        }


        /// <summary>
        /// Zeroes the spin and locks X and Z position, so the body can only move vertically;
        /// assigning constraints replaces every earlier flag.
        /// </summary>
        void stopRidLan() {
            var rid = gameObject.GetComponent<Rigidbody>();
            rid.angularVelocity = Vector3.zero;
            rid.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ;
        }

        public void PlayAnimationIntro()
        {
            anim.SetTrigger(INTRO_TRIGGER_NAME);
        }

        public void PlayAnimationRunning()
        {
            anim.SetBool(IS_RUNNING, true);
        }

        public void PlayAnimationIdle()
        {
            anim.SetBool(IS_RUNNING, false);
        }

        /// <summary>
        /// chạy animation khi nhận sát thương
        /// </summary>
        public void PlayAnimationHit()
        {
            // No hit reaction once the enemy is dead.
            if (BaseEnemy.IsDead())
                return;

            // IsHit doubles as a guard: while it is true, further hits neither restart the
            // animation nor schedule another reset. OnHitAnimComplete clears it after the hit
            // clip's duration.
            bool isHit = anim.GetBool(IS_HIT);
            if (isHit)
                return;

            anim.SetBool(IS_HIT, true);
            float animLength = AnimatorUtilities.GetAnimationClipDuration(anim, HIT_CLIP);
            CustomInvoke(OnHitAnimComplete, animLength);
        }

        public void SetInAttackLoop(bool value)
        {
            if (!AnimatorUtilities.HasParameter(anim, IS_IN_ATTACK_LOOP))
                return;

            anim.SetBool(IS_IN_ATTACK_LOOP, value);
        }
        #endregion

        #region Event Implementation
        public void OnStartAnimationAttack()
        {
            // invoke hành động tấn công
            onStartAttack.Invoke();
        }
        #endregion

        #region Private Methods
        private void OnDieAnimComplete()
        {
            // invoke hành động sau khi chạy animation chết
            onDieAnimComplete.Invoke();
        }

        private void OnHitAnimComplete()
        {
            // Clearing IsHit lets the next PlayAnimationHit run.
            anim.SetBool(IS_HIT, false);
        }
        #endregion

        #region Override Methods
        public override void Activate()
        {
            base.Activate();
        }
        #endregion
    }

  
}
