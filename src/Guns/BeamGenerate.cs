using UnityEngine;

namespace Guns
{
	public class BeamGenerate : ShotGenerate
	{
		private Bullets.BeamController beamBullet;

		protected override void Start()
		{
			base.Start();
			GameObject gameObject = bulletPrefab.Spawn(GunBarrelEnds[0], Vector3.zero);
			beamBullet = gameObject.GetComponentInChildren<Bullets.BeamController>();
			beamBullet.gameObject.SetActive(value: false);
			beamBullet.Owner = this;
			beamBullet.Damage = (int)base.GunData.AttackPower;
			beamBullet.BeamInterval = 1f / base.GunData.FireRate;
			beamBullet.CriticalChance = base.GunData.CriticalChance;
			beamBullet.CriticalMultiply = (int)base.GunData.CriticalDamage;
		}

		public override void SpawnBullet(float spread)
		{
			beamBullet.GetComponent<Bullets.BaseBullet>().SetBulletAttributes((int)base.Controller.AttackPower, base.GunData.AOE, isCritical: false);
			beamBullet.ActivateBeam();
		}
	}
}
