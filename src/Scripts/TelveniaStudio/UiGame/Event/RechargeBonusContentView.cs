/*
 * Fills a scrollable list with one row for each recharge bonus reward that the event data reports
 * as available; rows load from a prefab path, and selecting one does nothing.
 */
using UnityEngine;
using GlobalData;
using PlayerData;

public class RechargeBonusContentView : ScrollableInventoryView
{
    protected override string GetRowPrefabPath()
    {
        return "UiGame/Event/RechargeBonusContentRow";
    }

    protected override void OnSelectItem(tk2dUIItem target)
    {
    }

    public void Show()
    {
        BaseCollectedData[] rewards = GetRewards();
        ShowInventory(rewards);
    }

    /// <summary>
    /// Wraps each available reward id in a BaseCollectedData; an empty id array yields an empty
    /// list.
    /// </summary>
    private BaseCollectedData[] GetRewards()
    {
        int[] availableRewardIDs = EventDataHandler.Instance.RechargeBonus.GetAvailableRewardIDs();

        BaseCollectedData[] collectedData = new BaseCollectedData[availableRewardIDs.Length];

        for (int i = 0; i < availableRewardIDs.Length; i++)
        {
            collectedData[i] = new BaseCollectedData(availableRewardIDs[i]);
        }

        return collectedData;
    }
}
