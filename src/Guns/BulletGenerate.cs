/*
 * Fires one pooled bullet from every barrel end per shot, each with its own spread direction,
 * critical roll and impulse. It plays that barrel's muzzle particle when a muzzle prefab is set.
 * Start fills the muzzle array in GunBarrelEnds order, so index i serves barrel i.
 */
using UnityEngine;

namespace Guns
{
	public class BulletGenerate : ShotGenerate
	{
		[SerializeField]
		private GameObject muzzlePrefab;

		private ParticleSystem[] gunMuzzles;

		public override void SpawnBullet(float spread)
		{
			for (int i = 0; i < GunBarrelEnds.Length; i++)
			{
				GameObject gameObject = bulletPrefab.Spawn(GunBarrelEnds[i].position, bulletPrefab.transform.rotation);
				SetupBulletInstance(gameObject);
				Vector3 shootDirection = this.GetShootDirection(GunBarrelEnds[i], spread);
				gameObject.transform.forward = shootDirection;
				// An impulse of BulletSpeed gives a speed of BulletSpeed divided by the body's
				// mass.
				gameObject.GetComponent<Rigidbody>().AddForce(shootDirection * GunData.BulletSpeed, ForceMode.Impulse);
				if (muzzlePrefab)
				{
					gunMuzzles[i].Play();
				}
			}
		}

		private void SetupBulletInstance(GameObject bullet)
		{
			Rigidbody body = bullet.GetComponent<Rigidbody>();
			// Pooled bullets keep their last velocity; clearing it stops the new impulse from
			// adding to it.
			body.velocity = Vector3.zero;
			body.angularVelocity = Vector3.zero;
			Bullets.BaseBullet baseBullet = bullet.GetComponent<Bullets.BaseBullet>();
			baseBullet.Activate();
			bool isCritical = this.UseCritical(GunData.CriticalChance);
			if (isCritical)
			{
				// Critical damage is truncated, e.g. attack 40 with CriticalDamage 1.5 deals 60.
				baseBullet.SetBulletAttributes((int)(Controller.AttackPower * GunData.CriticalDamage), GunData.AOE, isCritical: true);
			}
			else
			{
				baseBullet.SetBulletAttributes((int)Controller.AttackPower, GunData.AOE, isCritical: false);
			}
		}

		protected override void Start()
		{
			base.Start();
			gunMuzzles = new ParticleSystem[GunBarrelEnds.Length];
			for (int i = 0; i < GunBarrelEnds.Length; i++)
			{
				if (muzzlePrefab)
				{
					GameObject muzzle = UnityEngine.Object.Instantiate(muzzlePrefab);
					muzzle.transform.SetParent(GunBarrelEnds[i]);
					muzzle.transform.localPosition = Vector3.zero;
					muzzle.transform.localRotation = Quaternion.Euler(180f, 0f, 0f);
					gunMuzzles[i] = muzzle.GetComponent<ParticleSystem>();
				}
			}
		}
	}
}
