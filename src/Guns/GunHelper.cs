/*
 * Static helpers for a gun's model, its display name and tier colour, and its shop product ids.
 * Both model loaders end in LoadModelFromCollectedData. They differ only in the data source and in
 * whether the model snaps to the container's origin.
 */
using UnityEngine;

namespace Guns
{
	public static class GunHelper
	{
		public static void LoadGunModel(int gunId, Transform modelContainer, bool isAutoRotation)
		{
			LoadModelFromCollectedData(new GunCollectedData(gunId), modelContainer, isAutoRotation, resetTransform: true);
		}

		public static void LoadGunModelUI(int gunId, Transform modelContainer, bool isAutoRotation)
		{
			LoadGunModelUI(GunInventoryTools.GetGun(gunId), modelContainer, isAutoRotation);
		}

		public static void LoadGunModelUI(GunCollectedData collectedData, Transform modelContainer, bool isAutoRotation)
		{
			LoadModelFromCollectedData(collectedData, modelContainer, isAutoRotation, resetTransform: false);
		}

		private static GameObject LoadModelFromCollectedData(GunCollectedData collectedData, Transform modelContainer, bool isAutoRotation, bool resetTransform)
		{
			GameObject prefab = Resources.Load<GameObject>("GunModels/" + collectedData.ModelPath);
			GameObject model = UnityEngine.Object.Instantiate(prefab);
			model.transform.parent = modelContainer;
			if (resetTransform)
			{
				model.transform.localPosition = Vector3.zero;
				model.transform.localRotation = Quaternion.identity;
				model.transform.localScale = Vector3.one;
			}
			else
			{
				// UI models keep the prefab's own offset and rotation inside the container; the
				// scale is reset to one in both cases.
				model.transform.localPosition = prefab.transform.localPosition;
				model.transform.localRotation = prefab.transform.localRotation;
				model.transform.localScale = Vector3.one;
			}
			model.GetComponent<GunModelController>().Show(collectedData, isAutoRotation);
			GameObjectUtilities.SetLayer(model, modelContainer.gameObject.layer);
			return model;
		}

		public static string GetGunName(GunCollectedData gunData)
		{
			// Upgrade level 2 gives the localized name followed by " +2"; level 0 adds nothing.
			return LanguageManager.GetText(gunData.Name) + ((gunData.UpgradeLevel > 0) ? (" +" + gunData.UpgradeLevel) : string.Empty);
		}

		public static Color GetGunNameColor(Tier gunTier)
		{
			switch (gunTier)
			{
			case Tier.Tier3:
				// Components are given on a 0–255 scale and divided by 255: red for Tier3, orange
				// for Tier2, grey for the rest.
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
				// e.g. "gun.205" gives 205; an id like "upgrade_gun.2" fails the prefix test and
				// gives -1.
				return int.Parse(productId.Split('.')[1]);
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
			// Expects an id made by GetUpgradeProductId, e.g. "upgrade_gun.3" gives Tier3.
			return (Tier)int.Parse(productId.Split('.')[1]);
		}
	}
}
