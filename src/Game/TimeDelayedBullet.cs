/*
 * Detonates an area-of-effect bullet timeLife seconds after each enable, at its current position
 * and with its BaseBullet's damage radius.
 */
using System.Collections;
using Bullets;
using UnityEngine;

[RequireComponent(typeof(AreaOfEffectBullet))]
public class TimeDelayedBullet : MonoBehaviour
{
	[SerializeField]
	private int timeLife;

	private AreaOfEffectBullet areaOfEffectBullet;

	private void OnEnable()
	{
		areaOfEffectBullet = GetComponent<AreaOfEffectBullet>();
		StartCoroutine(AutoTrigger());
	}
	private IEnumerator AutoTrigger()
	{
		yield return new WaitForSeconds(timeLife);
		BaseBullet bullet = GetComponent<BaseBullet>();
		areaOfEffectBullet.Explode(transform.position, bullet.DamageRadius);
	}
}
