using System;
using System.Collections;
using System.Collections.Generic;
using ApplicationCore.CustomMonoBehaviours;
using Bullets;
using Effects;
using Interfaces;
using PlayerData;
using UnityEngine;
using UnityEngine.Events;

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
			GameObject childBullet = childBulletPrefab.Spawn(base.transform.position, Quaternion.identity);
			BaseBullet mainBaseBullet = base.GetComponent<BaseBullet>();
			childBullet.GetComponent<BaseBullet>().Activate();
			childBullet.GetComponent<BaseBullet>().SetBulletAttributes(mainBaseBullet.Damage, mainBaseBullet.DamageRadius, isCritical: false);
			Rigidbody miniSrawRig = childBullet.GetComponent<Rigidbody>();
			miniSrawRig.velocity = GetRandomVelocity() * GetComponent<Rigidbody>().velocity.magnitude;
			miniSrawRig.MoveRotation(Quaternion.LookRotation(miniSrawRig.velocity));
		}
		base.gameObject.Recycle();
	}
	private Vector3 GetRandomVelocity()
	{
		Vector3 randomDir;
		Vector3 velocity = GetComponent<Rigidbody>().velocity;
		do
		{
			randomDir = UnityEngine.Random.onUnitSphere;
		}
		while (Vector3.Angle(velocity, randomDir) > 40f);
		return randomDir;
	}
}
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
		areaOfEffectBullet.Explode(base.transform.position, bullet.DamageRadius);
	}
}

namespace Guns
{
	public abstract class ShotGenerate : MonoBehaviour
	{
		[SerializeField]
		protected GameObject bulletPrefab;

		private Transform[] gunBarrelEnds;

		private GunCollectedData gunData;

		private GunController gunController;

		protected Transform[] GunBarrelEnds => gunBarrelEnds;

		protected GunCollectedData GunData => gunData;

		protected GunController Controller => gunController;

		public abstract void SpawnBullet(float spread);

		protected virtual void Awake()
		{
			if (bulletPrefab == null)
			{
				return;
			}
			Bullets.SingleTargetBullet singleTargetBullet = bulletPrefab.GetComponent<Bullets.SingleTargetBullet>();
			AreaOfEffectBullet areaOfEffectBullet = bulletPrefab.GetComponent<AreaOfEffectBullet>();
			if (singleTargetBullet != null)
			{
				if (singleTargetBullet.hitParticle != null)
				{
					ObjectPool.CreatePool(bulletPrefab, 10);
					ObjectPool.CreatePool(singleTargetBullet.hitParticle, 10);
				}
				if (singleTargetBullet.headShotParticle != null)
				{
					ObjectPool.CreatePool(singleTargetBullet.headShotParticle, 2);
				}
			}
			else if (areaOfEffectBullet != null && areaOfEffectBullet.explosion != null)
			{
				ObjectPool.CreatePool(bulletPrefab, 3);
				ObjectPool.CreatePool(areaOfEffectBullet.explosion, 3);
			}
		}

		protected virtual void Start()
		{
			gunController = GetComponent<GunController>();
			int gunId = gunController.gunID;
			gunData = new GunCollectedData(GunInventoryTools.GetGun(gunId));
			GunModelController componentInChildren = GetComponentInChildren<GunModelController>();
			gunBarrelEnds = componentInChildren.gunBarrelEnds;
		}
	}
	public class BeamGenerate : ShotGenerate
	{
		private Bullets.BeamController beamBullet;

		protected override void Start()
		{
			base.Start();
			GameObject gameObject = bulletPrefab.Spawn(GunBarrelEnds[0], Vector3.zero);
			beamBullet = gameObject.GetComponentInChildren<Bullets.BeamController>();
			beamBullet.gameObject.SetActive(value: false);
			beamBullet.Owner = this;
			beamBullet.Damage = (int)base.GunData.AttackPower;
			beamBullet.BeamInterval = 1f / base.GunData.FireRate;
			beamBullet.CriticalChance = base.GunData.CriticalChance;
			beamBullet.CriticalMultiply = (int)base.GunData.CriticalDamage;
		}

		public override void SpawnBullet(float spread)
		{
			beamBullet.GetComponent<Bullets.BaseBullet>().SetBulletAttributes((int)base.Controller.AttackPower, base.GunData.AOE, isCritical: false);
			beamBullet.ActivateBeam();
		}
	}
	public class BulletGenerate : ShotGenerate
	{
		[SerializeField]
		private GameObject muzzlePrefab;

		private ParticleSystem[] gunMuzzles;

		public override void SpawnBullet(float spread)
		{
			for (int i = 0; i < GunBarrelEnds.Length; i++)
			{
				GameObject gameObject = bulletPrefab.Spawn(GunBarrelEnds[i].position, bulletPrefab.transform.rotation);
				SetupBulletInstance(gameObject);
				Vector3 shootDirection = this.GetShootDirection(GunBarrelEnds[i], spread);
				gameObject.transform.forward = shootDirection;
				gameObject.GetComponent<Rigidbody>().AddForce(shootDirection * base.GunData.BulletSpeed, ForceMode.Impulse);
				if ((bool)muzzlePrefab)
				{
					gunMuzzles[i].Play();
				}
			}
		}

		private void SetupBulletInstance(GameObject bullet)
		{
			Rigidbody component = bullet.GetComponent<Rigidbody>();
			component.velocity = Vector3.zero;
			component.angularVelocity = Vector3.zero;
			Bullets.BaseBullet component2 = bullet.GetComponent<Bullets.BaseBullet>();
			component2.Activate();
			bool flag = this.UseCritical(base.GunData.CriticalChance);
			if (flag)
			{
				component2.SetBulletAttributes((int)(base.Controller.AttackPower * base.GunData.CriticalDamage), base.GunData.AOE, isCritical: true);
			}
			else
			{
				component2.SetBulletAttributes((int)base.Controller.AttackPower, base.GunData.AOE, isCritical: false);
			}
		}

		protected override void Start()
		{
			base.Start();
			gunMuzzles = new ParticleSystem[GunBarrelEnds.Length];
			for (int i = 0; i < GunBarrelEnds.Length; i++)
			{
				if ((bool)muzzlePrefab)
				{
					GameObject obj = UnityEngine.Object.Instantiate(muzzlePrefab);
					obj.transform.SetParent(GunBarrelEnds[i]);
					obj.transform.localPosition = Vector3.zero;
					obj.transform.localRotation = Quaternion.Euler(180f, 0f, 0f);
					gunMuzzles[i] = obj.GetComponent<ParticleSystem>();
				}
			}
		}
	}
	public static class GunHelper
	{
		public static void LoadGunModel(int gunId, Transform modelContainer, bool isAutoRotation)
		{
			GunCollectedData collectedData = new GunCollectedData(gunId);
			LoadModelFromCollectedData(collectedData, modelContainer, isAutoRotation, resetTransform: true);
		}

		public static void LoadGunModelUI(int gunId, Transform modelContainer, bool isAutoRotation)
		{
			GunCollectedData gun = GunInventoryTools.GetGun(gunId);
			LoadGunModelUI(gun, modelContainer, isAutoRotation);
		}

		public static void LoadGunModelUI(GunCollectedData collectedData, Transform modelContainer, bool isAutoRotation)
		{
			GameObject gameObject = LoadModelFromCollectedData(collectedData, modelContainer, isAutoRotation, resetTransform: false);
		}

		private static GameObject LoadModelFromCollectedData(GunCollectedData collectedData, Transform modelContainer, bool isAutoRotation, bool resetTransform)
		{
			GameObject original = Resources.Load<GameObject>("GunModels/" + collectedData.ModelPath);
			GameObject gameObject = UnityEngine.Object.Instantiate(original);
			gameObject.transform.parent = modelContainer;
			if (resetTransform)
			{
				gameObject.transform.localPosition = Vector3.zero;
				gameObject.transform.localRotation = Quaternion.identity;
				gameObject.transform.localScale = Vector3.one;
			}
			else
			{
				gameObject.transform.localPosition = original.transform.localPosition;
				gameObject.transform.localRotation = original.transform.localRotation;
				gameObject.transform.localScale = Vector3.one;
			}
			gameObject.GetComponent<GunModelController>().Show(collectedData, isAutoRotation);
			GameObjectUtilities.SetLayer(gameObject, modelContainer.gameObject.layer);
			return gameObject;
		}

		public static string GetGunName(GunCollectedData gunData)
		{
			return LanguageManager.GetText(gunData.Name) + ((gunData.UpgradeLevel > 0) ? (" +" + gunData.UpgradeLevel) : string.Empty);
		}

		public static Color GetGunNameColor(Tier gunTier)
		{
			switch (gunTier)
			{
			case Tier.Tier3:
				return new Color(223f, 44f, 21f, 255f) / 255f;
			case Tier.Tier2:
				return new Color(255f, 159f, 2f, 255f) / 255f;
			default:
				return new Color(187f, 187f, 187f, 255f) / 255f;
			}
		}

		public static string GetProductId(int gunId)
		{
			return "gun." + gunId;
		}

		public static int GetGunIdFromProductId(string productId)
		{
			if (IsGunProductId(productId))
			{
				int result = int.Parse(productId.Split('.')[1]);
				return result;
			}
			return -1;
		}

		public static bool IsGunProductId(string productId)
		{
			return productId.StartsWith("gun.");
		}

		public static string GetUpgradeProductId(Tier gunTier)
		{
			return "upgrade_gun." + (int)gunTier;
		}

		public static bool IsUpgradeProductId(string productId)
		{
			return productId.StartsWith("upgrade_gun.");
		}

		public static Tier GetUpgradeTierFromProductId(string productId)
		{
			Tier result = (Tier)int.Parse(productId.Split('.')[1]);
			return result;
		}
	}
	public static class ShotGenerateExtensions
	{
		private const float MAX_AIM_DISTANCE = 30f;

		private const float MAX_SHOOT_DISTANCE = 80f;

		private const float safetyRange = 0.4f;

		private static CrossHairController _crosshair;

		private const float epsilon = 0.7f;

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
			if (spread == 0f)
			{
				return (unnoisedTarget - gunBarrelEnd.position).normalized;
			}
			Vector3 normalized = (factory.GetNoisedTarget() - gunBarrelEnd.position).normalized;
			return normalized;
		}

		public static Vector3 GetUnnoisedTarget(this ShotGenerate factory)
		{
			Ray ray = new Ray(Camera.main.transform.position, Camera.main.transform.forward);
			if (Physics.Raycast(ray, out var hitInfo, 30f))
			{
				return hitInfo.point;
			}
			return ray.origin + ray.direction.normalized * 80f;
		}

		private static Vector3 GetNoisedTarget(this ShotGenerate factory)
		{
			Vector3 vector = (Vector2)UnityEngine.Random.insideUnitCircle * crosshair.CrosshairRadius * 0.4f;
			Vector3 position = vector + new Vector3(Screen.width / 2, Screen.height / 2);
			Ray ray = Camera.main.ScreenPointToRay(position);
			if (Physics.Raycast(ray, out var hitInfo))
			{
				return hitInfo.point;
			}
			return ray.origin + ray.direction.normalized * 80f;
		}

		private static Vector3 GetNoisedTarget(this ShotGenerate factory, float currentSpread, Vector3 rawTarget)
		{
			float num = Vector3.Distance(rawTarget, factory.transform.position);
			float num2 = Mathf.Min(1f, currentSpread * num / 80f);
			Vector3 vector = new Vector3(UnityEngine.Random.Range(0f - num2, num2), UnityEngine.Random.Range(0f - num2, num2), UnityEngine.Random.Range(0f - num2, num2));
			return vector + rawTarget;
		}

		public static bool UseCritical(this ShotGenerate factory, float criticalChange)
		{
			float num = UnityEngine.Random.Range(0, 100);
			if (num < criticalChange)
			{
				return true;
			}
			return false;
		}
	}

	public class GunAnimationController : MonoBehaviour
	{
		private const string SWITCH_IN = "switchIn";

		private const string SWITCH_OUT = "switchOut";

		private const string SHOOT = "shoot";

		private const string IDLE = "idle";

		private Animator anim;

		private void OnEnable()
		{
			anim = GetComponentInChildren<Animator>();
			GetComponent<GunController>().onFire.AddListener(Shoot);
		}

		public void SwitchIn()
		{
			anim.Rebind();
		}

		public void SwitchOut()
		{
			anim.SetTrigger("switchOut");
		}

		public void Idle()
		{
			anim.ResetTrigger("shoot");
			anim.SetTrigger("idle");
		}

		public void Shoot()
		{
			anim.SetTrigger("shoot");
		}

		public float GetAnimLength(string name)
		{
			AnimationClip[] animationClips = anim.runtimeAnimatorController.animationClips;
			foreach (AnimationClip animationClip in animationClips)
			{
				if (animationClip.name == name)
				{
					return animationClip.length;
				}
			}
			return -1f;
		}
	}
	public abstract class GunController : MonoBehaviour
	{
		public int gunID;

		protected GunCollectedData gunData;

		[HideInInspector]
		public UnityEvent onFire;

		protected AudioClipsList audioManager;

		protected GunAnimationController gunAnim;

		protected float lastAttackTime;

		protected int consumedBullet;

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
				ammoPanelController.OnFireBullet(consumedBullet, gunData.Ammo * (gunData.Magazine + DataSaveThem.getExntendClip(gunData.GunId) - consumedMagazine));
				if (consumedBullet >= gunData.Ammo)
				{
					isOutOfBullet = true;
					ResetCanFireState();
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
			ConsumedBullet = 0;
			isReloading = false;
		}

		public void Reload()
		{
			if (consumedMagazine < gunData.Magazine + DataSaveThem.getExntendClip(gunData.GunId))
			{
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
				childMeshes[i].gameObject.SetActive(value: false);
			}
		}

		public void ShowGun()
		{
			for (int i = 0; i < childMeshes.Length; i++)
			{
				childMeshes[i].gameObject.SetActive(value: true);
			}
			ammoPanelController.maxAmmoPerMag = gunData.Ammo;
			ammoPanelController.OnFireBullet(consumedBullet, gunData.Ammo * (gunData.Magazine + DataSaveThem.getExntendClip(gunData.GunId) - consumedMagazine));
		}

		protected virtual void OnEnable()
		{
			childMeshes = GetComponentsInChildren<SkinnedMeshRenderer>();
			if (gunData == null)
			{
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
			CameraShakeEffect component = GetComponent<CameraShakeEffect>();
			if (component != null)
			{
				onFire.AddListener(component.ShakeCamera);
			}
			lastAttackTime = Time.time;
			audioManager = GetComponent<AudioClipsList>();
			consumedBullet = 0;
			consumedMagazine = 1;
		}
	}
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
			if (gunIds.Length <= 0)
			{
				return;
			}
			weaponLists = new GunController[gunIds.Length];
			for (int j = 0; j < gunIds.Length; j++)
			{
				GameObject gameObject = GunFactory.Instance.Spawn(gunIds[j], gunParent);
				weaponLists[j] = gameObject.GetComponent<GunController>();
				weaponLists[j].HideGun();
			}
			weaponLists[CurrentWeapon].ShowGun();
		}

		public void LaunchWeapon()
		{
			onAttack.Invoke();
			weaponLists[CurrentWeapon].Attack();
			weaponLists[CurrentWeapon].hasReleasedShotBtn = false;
		}

		public GunController GetCurrentWeapon()
		{
			if (CurrentWeapon < weaponLists.Length && weaponLists[CurrentWeapon] != null)
			{
				return weaponLists[CurrentWeapon];
			}
			return null;
		}

		public void SwitchWeapon()
		{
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
			yield return new WaitForSeconds(waitTimeBeforeSwitchingWeapon);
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
			aimAssist.crosshair.FoundTarget = false;
			weaponLists[CurrentWeapon].GetComponent<CameraShakeEffect>().SetCamShakeInfluences();
			crosshair.gameObject.SetActive(value: true);
			weaponLists[CurrentWeapon].isSwitching = true;
			float waitTimeAfterSwitch = PlayCurrentWeaponSwitchAnimation("switchIn");
			yield return new WaitForSeconds(waitTimeAfterSwitch);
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
			return gunAnim.GetAnimLength(animName);
		}
	}
	public abstract class GunHubController : CustomMonoBehaviour, IControllable
	{
		private BaseMainCharacter baseGun;

		protected BaseMainCharacter BaseGun
		{
			get
			{
				return baseGun;
			}
			set
			{
				baseGun = value;
			}
		}

		public virtual void Init()
		{
			this.TrySetComponentVariable(ref baseGun);
		}

		public virtual void Activate()
		{
		}

		public virtual void Deactivate()
		{
		}
	}
	public static class GunInventoryTools
	{
		private static int selectedGunId;

		public static int SelectedGun
		{
			get
			{
				return selectedGunId;
			}
			set
			{
				selectedGunId = value;
			}
		}

		public static void SortGunList(List<GunCollectedData> gunList)
		{
			gunList.Sort(CompareGun);
		}

		public static void AddGun(int gunId)
		{
			if (IsTryingGun(gunId))
			{
				GetInventory().RemoveTryingGun(gunId);
			}
			if (GetInventory().GetGunById(gunId) != null)
			{
				return;
			}
			GetInventory().AddGun(gunId);
			PlayerDataHandler.Instance.SaveData();
		}

		public static void UpgradeGun(int gunId)
		{
			GetInventory().UpgradeGun(gunId);
			PlayerDataHandler.Instance.SaveData();
		}

		public static void EquipGun(int gunId)
		{
			GetInventory().EquipGun(gunId);
			PlayerDataHandler.Instance.SaveData();
		}

		public static void TryGun(int gunId)
		{
			if (!GetInventory().IsTryingGun(gunId))
			{
				GetInventory().TryGun(gunId);
				PlayerDataHandler.Instance.SaveData();
			}
		}

		public static GunCollectedData[] GetAllCollectedGuns()
		{
			return GetInventory().GetAllCollectedGuns();
		}

		public static GunCollectedData[] GetAllEquippedGuns()
		{
			return GetInventory().GetAllEquippedGuns();
		}

		public static int GetEquippedGunId(GunSlot slot)
		{
			return GetInventory().GetEquippedGunId(slot);
		}

		public static int[] GetAllEquippedGunIds()
		{
			return GetInventory().GetAllEquippedGunIds();
		}

		public static bool IsEquippedGun(int gunId)
		{
			int[] allEquippedGunIds = GetAllEquippedGunIds();
			for (int i = 0; i < allEquippedGunIds.Length; i++)
			{
				if (allEquippedGunIds[i] == gunId)
				{
					return true;
				}
			}
			return false;
		}

		public static bool IsTryingGun(int gunId)
		{
			return GetInventory().IsTryingGun(gunId);
		}

		public static GunCollectedData GetGun(int id)
		{
			GunCollectedData gunById = GetInventory().GetGunById(id);
			if (gunById == null)
			{
				gunById = new GunCollectedData(id, -1);
			}
			return gunById;
		}

		public static bool HasNewGun()
		{
			GunCollectedData[] allCollectedGuns = GetAllCollectedGuns();
			for (int i = 0; i < allCollectedGuns.Length; i++)
			{
				if (allCollectedGuns[i].IsNew)
				{
					return true;
				}
			}
			return false;
		}

		private static GunInventory GetInventory()
		{
			return PlayerDataHandler.Instance.Data.GunInventory;
		}

		private static int CompareGun(GunCollectedData first, GunCollectedData second)
		{
			int num = (first.IsNew ? (-10000) : 0) + (int)first.Tier * 1000 + first.GunId;
			return num.CompareTo((second.IsNew ? (-10000) : 0) + (int)second.Tier * 1000 + second.GunId);
		}
	}
}
