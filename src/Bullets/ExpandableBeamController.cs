/*
 * Fires a short beam each time the object is enabled: it raycasts from the start position toward
 * the owner's target and draws the line to the hit point. It then widens the line, spawns a
 * damaging impact if something was hit, narrows the line and deactivates itself.
 */
using System.Collections;
using Guns;
using UnityEngine;

namespace Bullets
{
	[RequireComponent(typeof(BaseBullet))]
	public class ExpandableBeamController : BeamController
	{

		[SerializeField]
		private GameObject actualBulletPrefab;

		private Vector3 initPos;

		protected override void Awake()
		{
			base.Awake();
		}

		public void OnEnable()
		{
			initPos = transform.position;
			StartCoroutine(BeamCycle());
		}

		private IEnumerator BeamCycle()
		{
			Vector3 hitPoint = owner.GetUnnoisedTarget();
			Vector3 direction = hitPoint - initPos;
			bool hitSomething = false;
			RaycastHit hit;
			// The ray reaches 10% past the target, so a surface sitting exactly at the target
			// still counts as a hit.
			if (Physics.Raycast(initPos, direction.normalized, out hit, direction.magnitude * 1.1f)) {
				hitPoint = hit.point;
				hitSomething = true;
			}

			AnimateLineRenderer(hitPoint);
			yield return StartCoroutine(WarmUpBeam());

			if (hitSomething) {
				// The impact carries this bullet's damage and radius, and is never critical.
				var impact = actualBulletPrefab.Spawn(hitPoint);
				impact.GetComponent<BaseBullet>().SetBulletAttributes(baseBullet.Damage, baseBullet.DamageRadius, isCritical: false);
				impact.SetActive(true);
			}

			yield return StartCoroutine(FadeOutBeam());
		}
		
		private IEnumerator WarmUpBeam()
		{
			var timeCount = 0f;
			var beamWidth = 0f;
			do
			{
				// The width grows from 0 to about 1.5 over half of beamInterval; for example, with
				// an interval of 1, width is 0.75 at 0.25s.
				beamWidth = timeCount * 3 / beamInterval;
				lineRenderer.startWidth = beamWidth;
				lineRenderer.endWidth = beamWidth;
				timeCount += Time.deltaTime;
				yield return null;
			} while (timeCount * 2 < beamInterval);
		}
		
		private IEnumerator FadeOutBeam()
		{
			// Starting at half the interval mirrors the warm-up, so the width shrinks from about
			// 1.5 to 0.
			var timeCount = beamInterval / 2;
			var beamWidth = 0f;
			do
			{
				beamWidth = timeCount * 3 / beamInterval;
				lineRenderer.startWidth = beamWidth;
				lineRenderer.endWidth = beamWidth;
				timeCount -= Time.deltaTime;
				yield return null;
			} while (timeCount > 0);

			gameObject.SetActive(false);
		}

		public override void ActivateBeam()
		{
			gameObject.SetActive(true);
		}

		protected override void AnimateLineRenderer(Vector3 hitPoint)
		{
			if (isUVAnimated) {
				lineRenderer.material.SetTextureOffset(
					"_MainTex", new Vector2(Time.time * uvAnimationSpeed + initialBeamOffset, 0));
			}

			lineRenderer.SetPosition(0, initPos);
			lineRenderer.SetPosition(1, hitPoint);
		}
	}
}
