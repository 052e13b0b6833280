using System.Collections.Generic;
using GlobalData;
using Guns;
using UnityEngine;

/// <summary>
/// Opens loot boxes into guns: each box rolls a tier by its odds (percent per tier, LootBoxConfig), then one of
/// that tier's guns. A gun the player lacks is added, an owned one is upgraded; the inventory is saved.
/// </summary>
public static class LootBoxTools
{
    public static LootBoxReward[] OpenBoxes(int[] boxIds)
    {
        LootBoxReward[] rewards = new LootBoxReward[boxIds.Length];
        for (int i = 0; i < boxIds.Length; i++)
        {
            rewards[i] = GrantGun(RollGun(LootBoxDataHandler.Instance.Config.GetBox(boxIds[i]).tierOdds));
        }
        return rewards;
    }

    /// <summary>Adds a gun the player lacks, or upgrades an owned one; what the open-box popup shows of it.</summary>
    public static LootBoxReward GrantGun(int gunId)
    {
        bool owned = GunInventoryTools.GetGun(gunId).CollectId >= 0;
        if (owned)
        {
            GunInventoryTools.UpgradeGun(gunId);
        }
        else
        {
            GunInventoryTools.AddGun(gunId);
        }
        return new LootBoxReward(gunId, owned ? GunUpgradeType.Upgrade : GunUpgradeType.None);
    }

    private static int RollGun(int[] tierOdds)
    {
        int roll = Random.Range(0, 100);
        int tier = 0;
        while (tier < tierOdds.Length - 1 && roll >= tierOdds[tier])
        {
            roll -= tierOdds[tier];
            tier++;
        }
        List<int> guns = GunDataHandler.Instance.Config.GetAllGuns().FindAll(id => (int)new GunCollectedData(id).Tier == tier + 1);
        return guns[Random.Range(0, guns.Count)];
    }
}
