/*
 * Fires one lasting beam instead of bullets. Start spawns the beam at the first barrel end, hides
 * it and copies the gun's stats into it. Each SpawnBullet ignores spread, refreshes the damage
 * from the controller's attack power and activates the beam.
 */
using UnityEngine;

namespace Guns
{
	public class BeamGenerate : ShotGenerate
	{
		private Bullets.BeamController beamBullet;

		protected override void Start()
		{
			base.Start();
			beamBullet = bulletPrefab.Spawn(GunBarrelEnds[0], Vector3.zero).GetComponentInChildren<Bullets.BeamController>();
			beamBullet.gameObject.SetActive(false);
			beamBullet.Owner = this;
			beamBullet.Damage = (int)GunData.AttackPower;
			// One tick per shot interval, e.g. FireRate 4 gives 0.25 s.
			beamBullet.BeamInterval = 1f / GunData.FireRate;
			beamBullet.CriticalChance = GunData.CriticalChance;
			beamBullet.CriticalMultiply = (int)GunData.CriticalDamage;
		}

		public override void SpawnBullet(float spread)
		{
			beamBullet.GetComponent<Bullets.BaseBullet>().SetBulletAttributes((int)Controller.AttackPower, GunData.AOE, isCritical: false);
			beamBullet.ActivateBeam();
		}
	}
}
