/*
 * Spawns a left and a right tentacle mirrored around the boss's forward direction, turns off the
 * boss's hitbox and watches both in a coroutine. If both tentacles die before skillLifeTime runs
 * out while the boss lives, the boss plays a strong hit reaction. Otherwise the tentacles are told
 * to die, the coroutine waits for their die clip and then ends the attack loop. The hitbox is
 * turned back on in either case.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Enemies
{
	public class GroundTentacleSkill : IBossSkill
	{
		[SerializeField] private string skillName;
		[SerializeField] private float skillLifeTime;
		[SerializeField] private TentacleSpawnInformation tentacleSpawnInformation;
		[SerializeField] private UnityEngine.Collider bossHitBox;

		[SerializeField] private UnityEvent e_OnCastSkill;
		
		// Boss's animation controller
		BossAnimationController anim;
		BaseEnemy boss;

		/// <summary>
		/// Length of the tentacle "die" clip, read once from the first spawned tentacle; -1 marks
		/// it as not read yet.
		/// </summary>
		float tentacleDieAnimDuration;

		const int LEFT = 0;
		const int RIGHT = 1;

		private void Awake()
		{
			anim = GetComponent<BossAnimationController>();
			boss = GetComponent<BaseEnemy>();
			bossHitBox.enabled = true;
			tentacleDieAnimDuration = -1;
		}

		public override void CastSkill()
		{
			Tentacle leftTentacle = SpawnTentacle(LEFT).GetComponent<Tentacle>();
			Tentacle rightTentacle = SpawnTentacle(RIGHT).GetComponent<Tentacle>();
			bossHitBox.enabled = false;
			e_OnCastSkill.Invoke();
			StartCoroutine(WatchTentacle(leftTentacle, rightTentacle));
		}

		private IEnumerator WatchTentacle(Tentacle left, Tentacle right)
		{
			float elapsedTime = 0;

			// Wait util all tentacles die or tentacles' lifetime ends
			while ((!left.IsDead || !right.IsDead) && elapsedTime <= skillLifeTime && !boss.IsDead())
			{
				yield return null;
				// Time is added after each yield, so the loop compares skillLifeTime with the time
				// passed since the cast.
				elapsedTime += Time.deltaTime;
			}

			// Tentacles die
			if (left.IsDead && right.IsDead)
			{
				// Boss will be dealt damage by tentacles when they killed
				anim.SetInAttackLoop(false);
				anim.PlayAnimationHit();
				anim.UseStrongHitAnim(true);
				bossHitBox.enabled = true;
				yield break;
			}

			// Boss stops attacking and tentacles die 
			if (left != null)
			{
				left.Die(false);
			}

			if (right != null)
			{
				right.Die(false);
			}

			// Uses the cached die clip length, so the attack loop ends and the hitbox returns only
			// after the tentacles finish dying.
			yield return new WaitForSeconds(tentacleDieAnimDuration);
			anim.SetInAttackLoop(false);
			bossHitBox.enabled = true;
		}

		// Spawn single tentacle
		private GameObject SpawnTentacle(int side)
		{
			Vector3 spawnPosition = GetSpawnPosition(side);
			GameObject tentacle = GetTentaclePrefab(side).Spawn(spawnPosition);
			// Each tentacle is turned to face the AttackTarget found in the scene.
			tentacle.transform.LookAt(FindObjectOfType<AttackTarget>().transform);

			if (tentacleDieAnimDuration < 0)
			{
				tentacleDieAnimDuration = AnimatorUtilities.GetAnimationClipDuration(tentacle.GetComponent<Animator>(), "die");
			}

			return tentacle;
		}

		private GameObject GetTentaclePrefab(int side)
		{
			if (side == LEFT)
			{
				return tentacleSpawnInformation.leftTentaclePrefab;
			}
			else
			{
				return tentacleSpawnInformation.rightTentaclePrefab;
			}
		}

		private Vector3 GetSpawnPosition(int side)
		{
			float distanceToTentacle = GetDistanceToTentacle();
			// Mathf.Cos and Mathf.Sin treat angle as radians; the cosine gives the forward offset
			// and the sine the sideways offset.
			float x = Mathf.Cos(tentacleSpawnInformation.angle) * distanceToTentacle;
			float z = Mathf.Sin(tentacleSpawnInformation.angle) * distanceToTentacle;

			if (side == LEFT)
			{
				z = -z;
			}

			// The local point puts the sideways offset on x and the forward offset on z; with a
			// distance of 10 and angle 0.5, right lands near (4.79, 0, 8.78) and left near (-4.79,
			// 0, 8.78) in boss space.
			Vector3 position = transform.TransformPoint(new Vector3(z, 0, x));

			// Raycast to get y-axis of pattch above terrain
			Ray terrainRay = new Ray(new Vector3(position.x, 0, position.z), Vector3.up);
			RaycastHit hit;

			// The ray starts at world height 0 and points up, so only surfaces above that height
			// are found; on a miss the height from TransformPoint is kept.
			if (Physics.Raycast(terrainRay, out hit))
			{
				position.y = hit.point.y;
			}

			return position;
		}

		// Get distance that satiesfied ratio: distanceToTentacle/distanceToPlayer
		private float GetDistanceToTentacle()
		{
			Vector3 playerPosition = FindObjectOfType<AttackTarget>().transform.position;
			float distanceToPlayer = Vector3.Distance(transform.position, playerPosition);
			// Example: distanceToTentacle 6 and distanceToPlayer 12 give a ratio of 0.5, so a
			// player 20 units away puts the tentacles 10 units from the boss.
			float tentacleRatio = tentacleSpawnInformation.distanceToTentacle / tentacleSpawnInformation.distanceToPlayer;

			return distanceToPlayer * tentacleRatio;
		}

		[System.Serializable]
		private class TentacleSpawnInformation
		{
			public float distanceToTentacle;
			public float distanceToPlayer;
			public float angle;
			public GameObject leftTentaclePrefab;
			public GameObject rightTentaclePrefab;
		}

	}
}
