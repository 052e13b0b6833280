/*
 * Decides when and how an enemy attacks. Init caches the attack target, the attack rate and the
 * sibling animation, health and move controllers; Activate stamps lastAttackTime, so a freshly
 * activated enemy waits one full attackRate. AttackTarget turns toward the target, starts the
 * attack animation, restamps the time and halts movement. TriggerAttackEvents then raises onAttack
 * with the attack range and, when harmPlayerDirectly is set, deals BaseEnemy.Damage to the target.
 * Enemies flagged m_SuicideEnemy instead zero their own HP when they touch a collider with a
 * listed tag.
 */
using System.Collections;
using UnityEngine;
using ApplicationCore.Singletons;
using System.Collections.Generic;
using ApplicationCore.HelperComponent;
using Interfaces;
using Effects;

namespace Enemies
{
	public class EnemyAttackController : EnemyController {

		// Attack Event
	     public FloatEvent onAttack;
	     public HarmEffects harmEffect;

        public bool m_SuicideEnemy;

        /// <summary>
        /// When this is false, TriggerAttackEvents only raises onAttack, so harm must come from
        /// elsewhere.
        /// </summary>
        [SerializeField] private bool harmPlayerDirectly = true;

        [Tooltip("Tag for suicide enemy")]
        [SerializeField, TagsDropDown]
        List<string> m_TargetTags;

        AttackTarget attackTarget;
		float lastAttackTime;
		float attackRate;

	    EnemyAnimationController animController;
	    EnemyHealthController healthController;
	    EnemyMoveController moveController;
	    public override void Init()
	    {
	        base.Init();
            attackTarget = BaseEnemy.AttackTarget;          
            attackRate = BaseEnemy.AttackRate;


			TrySetComponentVariable(ref animController);
			TrySetComponentVariable(ref healthController);
			TrySetComponentVariable(ref moveController);
		}

		public override void Activate() {
			base.Activate();
			lastAttackTime = Time.time;
		}

		public bool CanAttack()
		{
			// Needs a living enemy and more than attackRate seconds since lastAttackTime. Example:
			// with a rate of 2 and the last attack at 10.0, this becomes true just after 12.0.
			return healthController.CurrentHP > 0 && Time.time - lastAttackTime > attackRate;
		}

		public void TriggerAttackEvents()
		{
			onAttack.Invoke(BaseEnemy.AttackRange);
			// harmPlayerDirectly -> khi enemy tấn công directlly
			// trigger đã bắt riêng
			if (harmPlayerDirectly)
			{
				HarmPlayer();
			}
		}

		public void AttackTarget() {
	        if (Time.time - lastAttackTime < attackRate)
	            return;

	        // Turning runs as a coroutine over later frames, so the attack animation starts before
	        // the enemy fully faces the target.
	        TurnTo(attackTarget.transform);

	        animController.PlayAnimationAttack();

	   
            lastAttackTime = Time.time;
	        if(moveController != null) moveController.Stop();
			
	    }

		/// <summary>
		/// kiểm tra nếu tầm đánh đủ gần so với mục tiêu
		/// </summary>
		/// <returns></returns>
		public bool IsTargetInRange() {
			return Vector3.Distance(transform.position, attackTarget.transform.position) < BaseEnemy.AttackRange;
		}

        public bool IsAMinionInRange() {

            // Guards FindClosestMinion, which reads minions[0] and so needs a non-empty list.
            if (MapManager.Instance.GameController.PlayerMinions.Count == 0) return false;

            var foundMinion = FindClosestMinion();
  
            var distance = Vector3.Distance(transform.position, foundMinion.transform.position);

            if (distance < BaseEnemy.AttackRange) {
                return true;
            }

            return false;

        }

        public void AttackClosestMinion() {
            Debug.Log("attack minion");
        }
        


        /// <summary>
        /// Linear scan that keeps the smallest distance; the strict comparison keeps the earliest
        /// minion on ties.
        /// </summary>
        BaseEnemy FindClosestMinion()
        {
            List<BaseEnemy> minions = MapManager.Instance.GameController.PlayerMinions;
            float distance = Vector3.Distance(minions[0].transform.position, transform.position);
            int closestIndex = 0;
            for (int i = 1; i < minions.Count; i++)
            {
                var minionDistance = Vector3.Distance(minions[i].transform.position, transform.position);
                if (minionDistance < distance)
                {
                    distance = minionDistance;
                    closestIndex = i;
                }
            }
            return minions[closestIndex];
        }

        /// <summary>
        /// Hàm quay mặt về mục tiêu
        /// </summary>
        public void TurnTo(Transform target) {
	        var targetRotation = Quaternion.LookRotation(target.position - transform.position);

            // StartCoroutine cannot run on an inactive GameObject, so no turn happens then.
            if (gameObject.activeInHierarchy) {
                StartCoroutine(SlowlyTurn(targetRotation));
            }


	    }

	    IEnumerator SlowlyTurn(Quaternion wantedRotation) {
	        // Each frame lerps halfway, which halves the yaw gap: 90° becomes 45, then 22.5, and
	        // drops below 0.5 after 8 frames. Pitch and roll are zeroed every step so the enemy
	        // stays upright.
	        while (Mathf.Abs(wantedRotation.eulerAngles.y - transform.eulerAngles.y) > 0.5f){
		        transform.rotation = Quaternion.Lerp(transform.rotation, wantedRotation, 0.5f);
			
		        transform.eulerAngles = 
                    new Vector3(0, transform.eulerAngles.y, 0);

		        yield return null;
	        }
	        transform.LookAt(attackTarget.transform.position);
	        transform.eulerAngles = 
                    new Vector3(0, transform.eulerAngles.y, 0);
	    }

        protected void HarmPlayer()
        {
            BaseEnemy.AttackTarget.TakeHarm(BaseEnemy.Damage, harmEffect);
        }

        private void OnTriggerEnter(Collider other)
        {
            // disabled makes the suicide trigger fire once per activation; Activate clears it.
            if (!m_SuicideEnemy || disabled) return;
            if (m_TargetTags.Contains(other.tag))
            {
                // Goes through the CurrentHP setter, which raises the out-of-health event.
                this.GetComponent<EnemyHealthController>().CurrentHP = 0;

                this.GetComponent<CameraShakeEffect>().ShakeCamera();
                disabled = true;
            }
        }
        private void OnDrawGizmosSelected()
        {

            // Draws the AttackRange sphere in the editor for suicide enemies only.
            if (!m_SuicideEnemy)
                return;


            Gizmos.color = Color.red;
            Gizmos.DrawWireSphere(transform.position, GetComponent<BaseEnemy>().AttackRange);
        }
    }

}
