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
				gameObject.GetComponent<Rigidbody>().AddForce(shootDirection * GunData.BulletSpeed, ForceMode.Impulse);
				if (muzzlePrefab)
				{
					gunMuzzles[i].Play();
				}
			}
		}

		private void SetupBulletInstance(GameObject bullet)
		{
			Rigidbody component = bullet.GetComponent<Rigidbody>();
			component.velocity = Vector3.zero;
			component.angularVelocity = Vector3.zero;
			Bullets.BaseBullet component2 = bullet.GetComponent<Bullets.BaseBullet>();
			component2.Activate();
			bool flag = this.UseCritical(GunData.CriticalChance);
			if (flag)
			{
				component2.SetBulletAttributes((int)(Controller.AttackPower * GunData.CriticalDamage), GunData.AOE, isCritical: true);
			}
			else
			{
				component2.SetBulletAttributes((int)Controller.AttackPower, GunData.AOE, isCritical: false);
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
					GameObject obj = UnityEngine.Object.Instantiate(muzzlePrefab);
					obj.transform.SetParent(GunBarrelEnds[i]);
					obj.transform.localPosition = Vector3.zero;
					obj.transform.localRotation = Quaternion.Euler(180f, 0f, 0f);
					gunMuzzles[i] = obj.GetComponent<ParticleSystem>();
				}
			}
		}
	}
}
