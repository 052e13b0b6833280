/*
 * Fires a burst per trigger. CanAttack needs the fire-rate interval to have passed, the last burst
 * to be over, ammo left, and hasReleasedShotBtn set. Attack starts BurstFire, which waits
 * timeDelayFirstShotInBurst, then consumes a bullet and spawns a shot every timeBetweenShotInBurst
 * until numBulletPerBurst shots are fired or the ammo runs out.
 */
using System.Collections;
using UnityEngine;

namespace Guns
{
    [RequireComponent(typeof(GunAnimationController))]
    public class SemiAutoGunController : GunController
    {
        [SerializeField]
        private float timeDelayFirstShotInBurst;

        [SerializeField]
        private int numBulletPerBurst = 1;

        [SerializeField]
        private float timeBetweenShotInBurst = 0.5f;

        private bool finishBurst = true;

        protected override bool CanAttack()
        {
            // Wait for time between shot
            if (Time.time - lastAttackTime < 1 / (gunData.FireRate * fireRateMultiply))
                return false;

            // Wait for finish burst
            if (!finishBurst)
                return false;

            // Out of ammo
            if (isOutOfBullet)
                return false;

            // If pass all condition then this gun is allowed to attack
            return hasReleasedShotBtn;
        }

        public override void Attack()
        {
            if (CanAttack())
            {
                lastAttackTime = Time.time;
                StartCoroutine(BurstFire());
                onFire.Invoke();
            }
        }

        private IEnumerator BurstFire()
        {
            // Stays false until the loop ends, which blocks new bursts while this one runs.
            finishBurst = false;
            int count = 0;
            yield return new WaitForSeconds(timeDelayFirstShotInBurst);
            // The do-while fires at least one shot even when numBulletPerBurst is 0 or less.
            do
            {
                ConsumeBullet();
                shotGenerate.SpawnBullet(CurrentSpread);
                // The wait also follows the last shot, so the next burst is held back by
                // timeBetweenShotInBurst.
                yield return new WaitForSeconds(timeBetweenShotInBurst);
                count++;
            }
            while (count < numBulletPerBurst && !isOutOfBullet);
            finishBurst = true;
        }
    }
}
