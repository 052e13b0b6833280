/*
 * Turns a bullet into a spray. It waits 0.15 seconds after being enabled from the pool, then
 * spawns numberOfChildBullets copies at its position. Each copy takes its damage and radius and
 * its speed, in a random direction within 40 degrees of its flight. It then recycles itself.
 */
using System.Collections;
using Bullets;
using UnityEngine;

[RequireComponent(typeof(BaseBullet))]
public class SplitBullet : BulletController
{
	[SerializeField]
	private GameObject childBulletPrefab;

	[SerializeField]
	private int numberOfChildBullets = 5;

	private void OnEnable()
	{
		StartCoroutine(Split());
	}
	private IEnumerator Split()
	{
		yield return new WaitForSeconds(0.15f);
		for (int i = 0; i < numberOfChildBullets; i++)
		{
			GameObject childBullet = childBulletPrefab.Spawn(transform.position, Quaternion.identity);
			BaseBullet mainBaseBullet = GetComponent<BaseBullet>();
			childBullet.GetComponent<BaseBullet>().Activate();
			childBullet.GetComponent<BaseBullet>().SetBulletAttributes(mainBaseBullet.Damage, mainBaseBullet.DamageRadius, isCritical: false);
			Rigidbody childRigidbody = childBullet.GetComponent<Rigidbody>();
			childRigidbody.velocity = GetRandomVelocity() * GetComponent<Rigidbody>().velocity.magnitude;
			childRigidbody.MoveRotation(Quaternion.LookRotation(childRigidbody.velocity));
		}
		gameObject.Recycle();
	}
	private Vector3 GetRandomVelocity()
	{
		Vector3 randomDir;
		Vector3 velocity = GetComponent<Rigidbody>().velocity;
		do
		{
			// Rejection sampling: about 12% of the sphere lies within 40 degrees, so roughly eight
			// or nine tries are needed on average.
			randomDir = UnityEngine.Random.onUnitSphere;
		}
		while (Vector3.Angle(velocity, randomDir) > 40f);
		return randomDir;
	}
}
