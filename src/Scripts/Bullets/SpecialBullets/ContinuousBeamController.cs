/*
 * Beam that fires in timed bursts. ActivateBeam, limited by beamInterval, shows the object and
 * capsule, rolls a critical through the owner, writes the damage into BaseBullet and activates it;
 * DisableBeam hides everything again after beamInterval. While the object is active, Update aims
 * at the owner's target, cuts the beam at the first raycast hit and moves the capsule and line to
 * that point.
 */
using System.Collections;
using Guns;
using UnityEngine;

namespace Bullets
{
    [RequireComponent(typeof(CapsuleCollider))]
    public class ContinuousBeamController : BeamController
	{
		private CapsuleCollider capCollider;

		private float lastFire;

		protected override void Awake()
		{
			base.Awake();
			capCollider = GetComponent<CapsuleCollider>();
			// Starting from the Awake time means the first ActivateBeam is accepted only after
			// beamInterval has passed.
			lastFire = Time.time;
		}

		private void Update()
		{
			var target = owner.GetUnnoisedTarget();
			var direction = target - transform.position;

			if (Physics.Raycast(transform.position, direction.normalized, out var hit, direction.magnitude))
			{
				target = hit.point;
			}

            UpdateCapsuleColliderDirection(target);
			AnimateLineRenderer(target);
		}

		public override void ActivateBeam()
		{
			// Calls within beamInterval of the last accepted one are ignored; with interval 0.5
			// and a shot at 2.0, a call at 2.3 does nothing.
			if (Time.time - lastFire < beamInterval)
				return;
			lastFire = Time.time;


			gameObject.SetActive(true);
			capCollider.enabled = true;
			var isCritical = owner.UseCritical(critChance);
			baseBullet.Damage = isCritical ? damage * critMultiply : damage;
			baseBullet.isCritical = isCritical;
			baseBullet.Activate();
			// Stopping any pending DisableBeam means only the latest burst's timer turns the beam
			// off.
			StopAllCoroutines();
			StartCoroutine(DisableBeam(beamInterval));
		}

		private IEnumerator DisableBeam(float after)
		{
			yield return new WaitForSeconds(after);
			capCollider.enabled = false;
			gameObject.SetActive(false);
		}

		private void UpdateCapsuleColliderDirection(Vector3 hitPoint)
		{
			var dir = hitPoint - transform.position;
			transform.forward = dir.normalized;
			var distance = Vector3.Distance(transform.position, hitPoint);
			// The capsule center is placed the full hit distance along local forward; a hit 10
			// units away gives (0,0,10).
			capCollider.center = Vector3.forward * distance;
		}

		protected override void AnimateLineRenderer(Vector3 hitPoint)
		{
			if (isUVAnimated)
			{
                lineRenderer.material.SetTextureOffset("_MainTex",new Vector2(Time.time*uvAnimationSpeed+initialBeamOffset,0f));
			}
			
			lineRenderer.SetPosition(0,transform.position);
			lineRenderer.SetPosition(1,hitPoint);
		}
	}
}
