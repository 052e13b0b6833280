/*
 * Homing bullet that depends on an AreaOfEffectBullet on the same object for detonation. Each
 * enable clears the target and starts SeekTarget, which waits 0.2 s and then polls for living
 * enemies in detectRange every 0.1 s, for up to 3 s. If it finds any, it picks one at random and
 * EngageTarget steers toward it; otherwise the bullet explodes where it is. While engaging, it
 * explodes within 1 unit of the target, when the target is gone, or after 3 s.
 */
using System.Collections;
using System.Collections.Generic;
using Bullets;
using Enemies;
using UnityEngine;

[RequireComponent(typeof(BaseBullet))]
public class EnemyTraceBullet : BulletController
{
	private Rigidbody rig;

	[HideInInspector] public BaseEnemy target;
	private int angleDelta;

	private float speed;

	[SerializeField] private int refTurnSpeed = 100;

	[SerializeField] private int detectRange = 15;

	private AreaOfEffectBullet aoeComponent;

	public override void Init()
	{
		base.Init();
		// aoeComponent stays null until Init runs; both coroutines detonate through it.
		aoeComponent = GetComponent<AreaOfEffectBullet>();
	}

	private void OnEnable()
	{
		target = null;
		rig = GetComponent<Rigidbody>();
		StartCoroutine(SeekTarget());
	}

	private IEnumerator SeekTarget()
	{
		yield return new WaitForSeconds(.2f);
		float timeLife = 0f;
		List<BaseEnemy> enemies;

		// Polling stops when an enemy is found, when about 3 s have passed, or when the bullet is
		// deactivated.
		do
		{
			enemies = GetListEnemiesInRange();
			yield return new WaitForSeconds(0.1f);
			timeLife += 0.1f;
		}
		while (enemies.Count < 1 && timeLife < 3f && !disabled);

		if (!disabled)
		{
			// Under 3 s means the search ended by finding enemies; reaching 3 s triggers the
			// explosion even if the last poll found some.
			if (timeLife < 3f)
			{
				target = enemies[Random.Range(0, enemies.Count)];
				StartCoroutine(EngageTarget());
			}
			else
			{
				aoeComponent.Explode(transform.position, baseBullet.DamageRadius);
			}
		}
	}

	private IEnumerator EngageTarget()
	{
		float timeLife = 0f;
		// Starts from the launch speed and adds Time.deltaTime per frame (1 unit/s each second)
		// while aimed within 5° of the target, stopping once it reaches 13.
		speed = rig.velocity.magnitude;
		var targetQuaternion = Quaternion.identity;

        do
        {
            if (target == null || target.transform == null || Vector3.Distance(transform.position,target.transform.position) < 1f)
            {
                aoeComponent.Explode(transform.position, baseBullet.DamageRadius);
            }
            else
            {
                targetQuaternion = Quaternion.LookRotation(target.transform.position - transform.position);
                // Turns at most refTurnSpeed degrees per second; the default 100 at 60 fps is
                // about 1.67° per frame.
                rig.MoveRotation(Quaternion.RotateTowards(transform.rotation, targetQuaternion,
                    refTurnSpeed * Time.deltaTime));

                angleDelta = (int)Quaternion.Angle(transform.rotation, targetQuaternion);
                if (angleDelta < 5 && speed < 13f)
                {
                    speed += Time.deltaTime;
                }

                rig.velocity = transform.forward * speed;
            }
            yield return null;
            timeLife += Time.deltaTime;
        } while (!disabled && timeLife <= 3f);

        if (timeLife > 3f)
        {
            aoeComponent.Explode(transform.position,baseBullet.DamageRadius);
        }
            
	}

	private List<BaseEnemy> GetListEnemiesInRange()
	{
		List<BaseEnemy> enemiesInRange = new List<BaseEnemy>();
		var colliders = Physics.OverlapSphere(transform.position, detectRange);
		foreach (var col in colliders)
		{
			var enemy = col.gameObject.GetComponent<BaseEnemy>();
			if (!enemy)
			{
				enemy = col.gameObject.GetComponentInParent<BaseEnemy>();
			}

			if (enemy)
			{
				if (enemy.IsDead())
					continue;
				// Skips enemies nearer to the main camera than the bullet, keeping only those at
				// the same distance or farther.
				if (Vector3.Distance(transform.position, Camera.main.transform.position) <=
				    Vector3.Distance(enemy.transform.position, Camera.main.transform.position))
				{
					enemiesInRange.Add(enemy);
				}
			}
		}

		return enemiesInRange;
	}
}
