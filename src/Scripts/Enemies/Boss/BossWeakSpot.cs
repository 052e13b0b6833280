/*
 * While enabled, forwards damage to the parent EnemyHealthController, multiplied by damageMultiply
 * and always marked critical, then hides itself after weakSpotActiveTime seconds. ActiveWeakSpot
 * enables it, which restarts that timer through OnEnable, and sends a tutorial message.
 */
using System.Collections;
using UnityEngine;

namespace Enemies
{
	public class BossWeakSpot : MonoBehaviour, IHarmable 
	{
		EnemyHealthController enemyHealthController;
		[SerializeField] int damageMultiply = 1;
		[SerializeField] float weakSpotActiveTime = 3f;

		private void OnEnable()
		{
			enemyHealthController = GetComponentInParent<EnemyHealthController>();
			StartCoroutine(AutoDisable());
		}

		private IEnumerator AutoDisable()
		{
			float activeTime = 0;
			while (activeTime < weakSpotActiveTime)
			{
				yield return null;
				activeTime += Time.deltaTime;
			}
			gameObject.SetActive(false);
		}

		public void ActiveWeakSpot()
		{
			gameObject.SetActive(true);
            DuumEventManager.Instance.SendMessage(new DuumMessage(DuumMessageType.OnTutorialEventFire, new[]{1000}));
        }

		/// <summary>
		/// Hits that carry an effect are ignored.
		/// </summary>
		public void TakeHarm(int damage, HarmEffects effect)
		{
		}

		public void TakeHarm(int damage, float delay, bool isCritical)
		{
			enemyHealthController.TakeHarm(damage * damageMultiply, delay, true);
		}
	}
}
