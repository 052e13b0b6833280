/*
 * Holds the player's equipped guns and connects them to the gameplay buttons. Init subscribes to
 * the UI's fire, fire-up, switch and reload events and spawns one gun per equipped id under
 * gunParent, showing only CurrentWeapon. Fire calls Attack on that gun, fire-up resets it to idle
 * and reload forwards to its Reload. Switch cycles to the next gun with timed out and in
 * animations.
 */
using System.Collections;
using Effects;
using UnityEngine;
using UnityEngine.Events;

namespace Guns
{
	public class GunList : GunHubController
	{
		public UnityEvent onAttack;

		[SerializeField]
		private AimAssist aimAssist;

		[SerializeField]
		private bool showCrosshair;

		private CrossHairController crosshair;

		public GunController[] weaponLists;

		public Transform gunParent;

		[HideInInspector]
		public int CurrentWeapon;

		public int[] gunIds;

		private UiGameplayController gameplayUI;

		public override void Init()
		{
			base.Init();
			gameplayUI = UnityEngine.Object.FindObjectOfType<UiGameplayController>();
			crosshair = gameplayUI.crosshair;
			EventsRegistry();
			SpawnGun();
		}

		private void SpawnGun()
		{
			GunCollectedData[] equippedGuns = GunInventoryTools.GetAllEquippedGuns();
			gunIds = new int[equippedGuns.Length];
			for (int i = 0; i < equippedGuns.Length; i++)
			{
				gunIds[i] = equippedGuns[i].GunId;
			}
			// With nothing equipped, weaponLists is left as it was and no gun is shown.
			if (gunIds.Length <= 0)
			{
				return;
			}
			weaponLists = new GunController[gunIds.Length];
			for (int j = 0; j < gunIds.Length; j++)
			{
				weaponLists[j] = GunFactory.Instance.Spawn(gunIds[j], gunParent).GetComponent<GunController>();
				weaponLists[j].HideGun();
			}
			weaponLists[CurrentWeapon].ShowGun();
		}

		public void LaunchWeapon()
		{
			onAttack.Invoke();
			weaponLists[CurrentWeapon].Attack();
			// Marks the shot button as held; ResetCanFireState sets it back on release.
			weaponLists[CurrentWeapon].hasReleasedShotBtn = false;
		}

		public GunController GetCurrentWeapon()
		{
			// The bounds check lets callers get null instead of an index error.
			if (CurrentWeapon < weaponLists.Length && weaponLists[CurrentWeapon] != null)
			{
				return weaponLists[CurrentWeapon];
			}
			return null;
		}

		public void SwitchWeapon()
		{
			// Needs at least two guns, and a switch already under way is not restarted.
			if (weaponLists.Length > 1 && !weaponLists[CurrentWeapon].isSwitching)
			{
				StartCoroutine(_SwitchWeapon());
			}
		}

		public void Idle()
		{
			weaponLists[CurrentWeapon].GetComponent<GunController>().ResetCanFireState();
		}

		private void EventsRegistry()
		{
			gameplayUI.onClickButtonFire += OnClickButtonFire;
			gameplayUI.onClickButtonSwitch += OnClickButtonSwitch;
			gameplayUI.onClickButtonFireUp += OnClickButtonFireUp;
			gameplayUI.onClickButtonReload += OnClickButtonReload;
		}

		private void OnClickButtonFireUp()
		{
			Idle();
		}

		private void OnClickButtonSwitch()
		{
			SwitchWeapon();
		}

		private void OnClickButtonFire()
		{
			LaunchWeapon();
		}

		private void OnClickButtonReload()
		{
			weaponLists[CurrentWeapon].Reload();
		}

		private IEnumerator _SwitchWeapon()
		{
			weaponLists[CurrentWeapon].isSwitching = false;
			float waitTimeBeforeSwitchingWeapon = PlayCurrentWeaponSwitchAnimation("switchOut");
			weaponLists[CurrentWeapon].isSwitching = true;
			// Waits as long as the outgoing gun's switchOut clip lasts.
			yield return new WaitForSeconds(waitTimeBeforeSwitchingWeapon);
			// Wraps around, e.g. with three guns index 2 moves to 0.
			CurrentWeapon++;
			if (CurrentWeapon >= weaponLists.Length)
			{
				CurrentWeapon = 0;
			}
			for (int i = 0; i < weaponLists.Length; i++)
			{
				if (i == CurrentWeapon)
				{
					weaponLists[i].ShowGun();
				}
				else
				{
					weaponLists[i].HideGun();
				}
			}
			// Clears the aim target and reapplies the new gun's camera shake settings before it
			// appears.
			aimAssist.crosshair.FoundTarget = false;
			weaponLists[CurrentWeapon].GetComponent<CameraShakeEffect>().SetCamShakeInfluences();
			crosshair.gameObject.SetActive(true);
			weaponLists[CurrentWeapon].isSwitching = true;
			float waitTimeAfterSwitch = PlayCurrentWeaponSwitchAnimation("switchIn");
			yield return new WaitForSeconds(waitTimeAfterSwitch);
			// Switching ends only after the switchIn clip's length; SwitchIn rebinds the Animator
			// rather than setting a trigger.
			weaponLists[CurrentWeapon].isSwitching = false;
		}

		private float PlayCurrentWeaponSwitchAnimation(string animName)
		{
			GunAnimationController gunAnim = weaponLists[CurrentWeapon].GetComponent<GunAnimationController>();
			if (animName == "switchIn")
			{
				gunAnim.SwitchIn();
			}
			else if (animName == "switchOut")
			{
				gunAnim.SwitchOut();
			}
			// The same name picks the call and looks up the clip length, so the clips must carry
			// these exact names.
			return gunAnim.GetAnimLength(animName);
		}
	}
}
