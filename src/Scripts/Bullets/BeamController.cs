/*
 * Abstract base for beam weapons that sit on a BaseBullet. The owning BeamGenerate writes damage,
 * interval and critical settings through the set-only properties. Awake caches the BaseBullet and
 * LineRenderer and picks a random 0–5 texture offset used for UV scrolling. Subclasses decide how
 * the beam fires and how its line is drawn.
 */
using Guns;
using UnityEngine;

namespace Bullets
{
    [RequireComponent(typeof(BaseBullet))]
    public abstract class BeamController : MonoBehaviour
	{
		/// <summary>
		/// Critical damage multiplier unless the owner sets another; with 100, damage 5 becomes
		/// 500.
		/// </summary>
		protected int critMultiply = 100;

		[SerializeField] private GameObject headShotParticle;
		[SerializeField, Header("Animate Line Renderer")] protected bool isUVAnimated;
        [SerializeField] protected float uvAnimationSpeed;

        protected float beamInterval;
		protected float critChance;
		protected int damage;

		protected BeamGenerate owner;
		protected BaseBullet baseBullet;

		protected float initialBeamOffset;

		protected LineRenderer lineRenderer;

		#region Properties
		public int Damage
		{ set => damage = value; }

		public float BeamInterval
		{ set => beamInterval = value; }

		public float CriticalChance
		{ set => critChance = value; }

		public int CriticalMultiply
		{ set => critMultiply = value; }

		public BeamGenerate Owner
		{ set => owner = value; }
		#endregion

		protected virtual void Awake()
		{
            baseBullet = GetComponent<BaseBullet>();
            initialBeamOffset = Random.Range(0f, 5f);
			lineRenderer = GetComponent<LineRenderer>();
		}

        public abstract void ActivateBeam();

        protected abstract void AnimateLineRenderer(Vector3 hitPoint);
	}
}
