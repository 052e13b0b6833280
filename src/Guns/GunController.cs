/*
 * Base for guns that tracks ammo per magazine, drives reloads and keeps the shared ammo panel in
 * step. The magazine count is gunData.Magazine plus DataSaveThem.getExntendClip for this gun, and
 * consumedMagazine counts the one in use. Subclasses call ConsumeBullet per shot. The
 * ConsumedBullet setter updates the panel and, when a magazine runs dry and another is left,
 * starts a timed reload.
 */
using System.Collections;
using Effects;
using UnityEngine;
using UnityEngine.Events;

namespace Guns
{
	public abstract class GunController : MonoBehaviour
	{
		public int gunID;

		protected GunCollectedData gunData;

		[HideInInspector]
		public UnityEvent onFire;

		protected AudioClipsList audioManager;

		protected GunAnimationController gunAnim;

		protected float lastAttackTime;

		/// <summary>
		/// Shots taken from the current magazine, from 0 up to gunData.Ammo.
		/// </summary>
		protected int consumedBullet;

		/// <summary>
		/// Starts at 1 because the loaded magazine counts as used.
		/// </summary>
		private int consumedMagazine = 1;

		protected bool isOutOfBullet;

		protected bool isReloading;

		private AmmoPanelController ammoPanelController;

		[HideInInspector]
		public bool isSwitching;

		private float currentSpread;

		protected SkinnedMeshRenderer[] childMeshes;

		protected ShotGenerate shotGenerate;

		[HideInInspector]
		public bool hasReleasedShotBtn = true;

		public float CurrentSpread
		{
			get
			{
				return currentSpread;
			}
			set
			{
				currentSpread = value;
			}
		}

		public int ConsumedBullet
		{
			get
			{
				return consumedBullet;
			}
			set
			{
				consumedBullet = value;
				// The second value is the reserve, e.g. Ammo 30, Magazine 3, extension 1, on the
				// first magazine: 30 * (3 + 1 - 1) = 90.
				ammoPanelController.OnFireBullet(consumedBullet, gunData.Ammo * (gunData.Magazine + DataSaveThem.getExntendClip(gunData.GunId) - consumedMagazine));
				if (consumedBullet >= gunData.Ammo)
				{
					isOutOfBullet = true;
					ResetCanFireState();
					// No reload on the last magazine, so isOutOfBullet stays set and ConsumeBullet
					// stops counting.
					if (consumedMagazine < gunData.Magazine + DataSaveThem.getExntendClip(gunData.GunId) && !isReloading)
					{
						StartCoroutine(_Reload(gunData.ReloadTime));
					}
				}
			}
		}

		private IEnumerator _Reload(float delay)
		{
			isReloading = true;
			UnityEngine.Object.FindObjectOfType<ReloadBarController>().DisplayReloadBar(gunData.ReloadTime);
			yield return new WaitForSeconds(delay);
			isOutOfBullet = false;
			consumedMagazine++;
			// Goes through the setter so the panel shows the fresh magazine.
			ConsumedBullet = 0;
			isReloading = false;
		}

		public void Reload()
		{
			if (consumedMagazine < gunData.Magazine + DataSaveThem.getExntendClip(gunData.GunId))
			{
				// A manual reload empties the magazine through the setter, dropping any bullets
				// left in it.
				ConsumedBullet = gunData.Ammo;
			}
		}

		protected float attackPowerMultiply = 1f;

		protected float fireRateMultiply = 1f;

		public float AttackPowerMultiply
		{
			get
			{
				return attackPowerMultiply;
			}
			set
			{
				attackPowerMultiply = value;
			}
		}

		public float AttackPower => AttackPowerMultiply * gunData.AttackPower;

		public float FireRateMultiply
		{
			get
			{
				return fireRateMultiply;
			}
			set
			{
				fireRateMultiply = value;
			}
		}

		public void ResetCanFireState()
		{
			gunAnim.Idle();
			hasReleasedShotBtn = true;
		}

		protected abstract bool CanAttack();

		public abstract void Attack();

		protected void ConsumeBullet()
		{
			if (!isOutOfBullet)
			{
				ConsumedBullet++;
			}
		}

		public void HideGun()
		{
			for (int i = 0; i < childMeshes.Length; i++)
			{
				childMeshes[i].gameObject.SetActive(false);
			}
		}

		public void ShowGun()
		{
			for (int i = 0; i < childMeshes.Length; i++)
			{
				childMeshes[i].gameObject.SetActive(true);
			}
			// The ammo panel is shared by all guns, so showing a gun repoints it to this gun's
			// counts.
			ammoPanelController.maxAmmoPerMag = gunData.Ammo;
			ammoPanelController.OnFireBullet(consumedBullet, gunData.Ammo * (gunData.Magazine + DataSaveThem.getExntendClip(gunData.GunId) - consumedMagazine));
		}

		protected virtual void OnEnable()
		{
			childMeshes = GetComponentsInChildren<SkinnedMeshRenderer>();
			if (gunData == null)
			{
				// gunData is built once; unowned guns get GetGun's placeholder data.
				gunData = new GunCollectedData(GunInventoryTools.GetGun(gunID));
			}
			ammoPanelController = UnityEngine.Object.FindObjectOfType<UiGameplayController>().ammoPanelController;
			ammoPanelController.maxAmmoPerMag = gunData.Ammo;
			ammoPanelController.OnFireBullet(consumedBullet, gunData.Ammo * (gunData.Magazine + DataSaveThem.getExntendClip(gunData.GunId) - consumedMagazine));
		}

		protected void Start()
		{
			shotGenerate = GetComponent<ShotGenerate>();
			gunAnim = GetComponent<GunAnimationController>();
			CameraShakeEffect cameraShake = GetComponent<CameraShakeEffect>();
			if (cameraShake != null)
			{
				onFire.AddListener(cameraShake.ShakeCamera);
			}
			lastAttackTime = Time.time;
			audioManager = GetComponent<AudioClipsList>();
			// Start runs after OnEnable, so these resets follow the first panel update.
			consumedBullet = 0;
			consumedMagazine = 1;
		}
	}
}
