/*
 * Fires the StartAttacking and StopAttacking animator triggers on the base class's anim. It also
 * passes animation events at the start of the attack loop, and at the start of its end, to
 * onStartAttacking and onStartEndAttack.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Enemies
{
	public class BossSummonAnimationController : EnemyAnimationController
	{
		private const string START_ATTACK_TRIGGER = "StartAttacking";
		private const string STOP_ATTACK_TRIGGER = "StopAttacking";

		[Header("Boss summon")]
		public UnityEvent onStartAttacking;
		public UnityEvent onStartEndAttack;

		// For animation cue, on Start Attacking loop
		public void OnStartAnimationStartAttack()
		{
			onStartAttacking.Invoke();
		}

		// For animation cue, on End Attacking loop
		public void OnStartAnimationEndAttack()
		{
			onStartEndAttack.Invoke();
		}

		public void PlayAnimationAttacking()
		{
			anim.SetTrigger(START_ATTACK_TRIGGER);
		}

		public void PlayAnimationStopAttacking()
		{
			anim.SetTrigger(STOP_ATTACK_TRIGGER);
		}
	}
}
