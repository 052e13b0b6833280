using UnityEngine;

namespace Guns
{
    public class AutomaticGunController : GunController
    {
        protected override bool CanAttack()
        {
            // Wait for time between shot
            if (Time.time - lastAttackTime < 1 / (gunData.FireRate * fireRateMultiply))
                return false;

            // Out of ammo
            if (isOutOfBullet)
                return false;

            // If pass all condition then this gun is allowed to attack
            return true;
        }
        /// <summary>
        /// Fires while held, limited only by fire rate and ammo, e.g. FireRate 10 with multiplier 1
        /// allows one shot per 0.1 s.
        /// </summary>
        public override void Attack()
        {
            if (CanAttack())
            {
                lastAttackTime = Time.time;
                shotGenerate.SpawnBullet(CurrentSpread);
                onFire.Invoke();
                audioManager.PlaySoundClipOnce("fire");
                ConsumeBullet();
            }
        }
    }
}
