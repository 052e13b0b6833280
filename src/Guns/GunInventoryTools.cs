/*
 * Static front end to the player's GunInventory, reached through PlayerDataHandler. Calls that
 * change ownership, upgrades, equipment or trials save the player data straight after, while
 * lookups only read. SelectedGun keeps a gun id in a static field that is not saved here, and
 * CompareGun gives the order used by SortGunList.
 */
using System.Collections.Generic;
using PlayerData;

namespace Guns
{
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
			// The trial entry is dropped before the ownership check, so adding a gun being tried
			// replaces the trial.
			if (IsTryingGun(gunId))
			{
				GetInventory().RemoveTryingGun(gunId);
			}
			// An owned gun is not added twice, and nothing is saved.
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
				// Unowned ids get a placeholder built with -1, so callers never receive null.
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
			// Ascending key: new guns first, then lower tier, then lower id while ids stay below
			// 1000. E.g. a new tier-1 gun 105 scores -8895 and sorts before an old tier-1 gun 101
			// at 1101.
			int firstKey = (first.IsNew ? (-10000) : 0) + (int)first.Tier * 1000 + first.GunId;
			return firstKey.CompareTo((second.IsNew ? (-10000) : 0) + (int)second.Tier * 1000 + second.GunId);
		}
	}
}
