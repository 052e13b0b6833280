/*
 * Aim helpers for bullet spawners. A shot without spread heads for what the screen centre looks
 * at; a shot with spread heads for a random point inside the crosshair. Critical hits are rolled
 * against a percent chance.
 */
using UnityEngine;

namespace Guns
{
	public static class ShotGenerateExtensions
	{
		private const float MAX_AIM_DISTANCE = 30f;

		private const float MAX_SHOOT_DISTANCE = 80f;

		private const float safetyRange = 0.4f;

		private static CrossHairController _crosshair;

		private const float epsilon = 0.7f;

		/// <summary>
		/// Cached across all guns; searched for again once the cached controller is destroyed.
		/// </summary>
		private static CrossHairController crosshair
		{
			get
			{
				if (_crosshair == null)
				{
					_crosshair = UnityEngine.Object.FindObjectOfType<CrossHairController>();
				}
				return _crosshair;
			}
		}

		public static Vector3 GetShootDirection(this ShotGenerate factory, Transform gunBarrelEnd, float spread)
		{
			Vector3 unnoisedTarget = factory.GetUnnoisedTarget();
			// Only zero versus non-zero spread matters; its size does not scale the noise.
			if (spread == 0f)
			{
				return (unnoisedTarget - gunBarrelEnd.position).normalized;
			}
			return (factory.GetNoisedTarget() - gunBarrelEnd.position).normalized;
		}

		public static Vector3 GetUnnoisedTarget(this ShotGenerate factory)
		{
			Ray ray = new Ray(Camera.main.transform.position, Camera.main.transform.forward);
			// Hits beyond 30 units are ignored, and the target becomes the point 80 units along
			// the ray.
			if (Physics.Raycast(ray, out var hitInfo, MAX_AIM_DISTANCE))
			{
				return hitInfo.point;
			}
			return ray.origin + ray.direction.normalized * MAX_SHOOT_DISTANCE;
		}

		private static Vector3 GetNoisedTarget(this ShotGenerate factory)
		{
			// With a crosshair radius of 100 pixels, the aim point lands up to 40 pixels from the
			// screen centre.
			Vector3 noise = UnityEngine.Random.insideUnitCircle * crosshair.CrosshairRadius * safetyRange;
			Vector3 position = noise + new Vector3(Screen.width / 2, Screen.height / 2);
			Ray ray = Camera.main.ScreenPointToRay(position);
			if (Physics.Raycast(ray, out var hitInfo))
			{
				return hitInfo.point;
			}
			return ray.origin + ray.direction.normalized * MAX_SHOOT_DISTANCE;
		}

		private static Vector3 GetNoisedTarget(this ShotGenerate factory, float currentSpread, Vector3 rawTarget)
		{
			float distance = Vector3.Distance(rawTarget, factory.transform.position);
			float maxNoise = Mathf.Min(1f, currentSpread * distance / MAX_SHOOT_DISTANCE);
			Vector3 noise = new Vector3(UnityEngine.Random.Range(-maxNoise, maxNoise), UnityEngine.Random.Range(-maxNoise, maxNoise), UnityEngine.Random.Range(-maxNoise, maxNoise));
			return noise + rawTarget;
		}

		public static bool UseCritical(this ShotGenerate factory, float criticalChange)
		{
			// The int overload yields 0 to 99, so a chance of 25 wins 25 rolls in 100; a chance of
			// 100 always wins and 0 never does.
			float roll = UnityEngine.Random.Range(0, 100);
			if (roll < criticalChange)
			{
				return true;
			}
			return false;
		}
	}
}
