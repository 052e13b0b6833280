/*
 * Base for a gun's bullet spawner. Awake pre-fills object pools for the bullet and its hit,
 * headshot or explosion effects. Start reads the sibling GunController's gunID to build the gun's
 * stats and finds the barrel ends on the child model. Subclasses fire through SpawnBullet, which
 * relies on Start having run.
 */
using UnityEngine;

namespace Guns
{
	public abstract class ShotGenerate : MonoBehaviour
	{
		[SerializeField]
		protected GameObject bulletPrefab;

		private Transform[] gunBarrelEnds;

		private GunCollectedData gunData;

		private GunController gunController;

		protected Transform[] GunBarrelEnds => gunBarrelEnds;

		protected GunCollectedData GunData => gunData;

		protected GunController Controller => gunController;

		public abstract void SpawnBullet(float spread);

		protected virtual void Awake()
		{
			if (bulletPrefab == null)
			{
				return;
			}
			Bullets.SingleTargetBullet singleTargetBullet = bulletPrefab.GetComponent<Bullets.SingleTargetBullet>();
			AreaOfEffectBullet areaOfEffectBullet = bulletPrefab.GetComponent<AreaOfEffectBullet>();
			if (singleTargetBullet != null)
			{
				if (singleTargetBullet.hitParticle != null)
				{
					// A prefab that already has a pool is skipped, so guns sharing one bullet
					// prefab keep the first gun's pool size.
					ObjectPool.CreatePool(bulletPrefab, 10);
					ObjectPool.CreatePool(singleTargetBullet.hitParticle, 10);
				}
				if (singleTargetBullet.headShotParticle != null)
				{
					ObjectPool.CreatePool(singleTargetBullet.headShotParticle, 2);
				}
			}
			else if (areaOfEffectBullet != null && areaOfEffectBullet.explosion != null)
			{
				ObjectPool.CreatePool(bulletPrefab, 3);
				ObjectPool.CreatePool(areaOfEffectBullet.explosion, 3);
			}
		}

		protected virtual void Start()
		{
			gunController = GetComponent<GunController>();
			gunData = new GunCollectedData(GunInventoryTools.GetGun(gunController.gunID));
			gunBarrelEnds = GetComponentInChildren<GunModelController>().gunBarrelEnds;
		}
	}
}
