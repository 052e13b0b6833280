/*
 * Scrollable gun grid built on ScrollableInventoryView. Each show or refresh rebuilds the full gun
 * list from the config, sorts it with GunInventoryTools, marks the equipped guns, then scrolls.
 * Reposition jumps to the top whenever any gun is new and otherwise keeps the current index.
 * Selecting a gun clears its new flag and broadcasts its id.
 */
using System.Collections.Generic;
using Guns;
using UnityEngine;

public class GunInventoryView : ScrollableInventoryView
{
    public void Show()
    {
        BaseCollectedData[] gunList = GetGunList();
        ShowInventory(gunList);
        RefreshEquippedItem();
        Reposition(gunList);
    }
    
    public void Refresh()
    {
        BaseCollectedData[] gunList = GetGunList();
        RefreshInventory(gunList);
        RefreshEquippedItem();
        Reposition(gunList);
        // After a refresh, the selection is restored to GunInventoryTools.SelectedGun, located by
        // its position in the freshly sorted list.
        int targetIndex = GetIndexByGunId(gunList, GunInventoryTools.SelectedGun);
        OnSelectItem(GetItemViewByIndex(targetIndex).GetComponent<tk2dUIItem>());
    }

    public void RefreshEquippedItem()
    {
        int[] equipIds = GunInventoryTools.GetAllEquippedGunIds();
        for (int i = 0; i < rowViews.Length; i++)
        {
            ((GunBagItemRowView) rowViews[i]).DisplayEquipped(equipIds);
        }
    }

    public void ActivateTutorialMode(int gunID)
    {
        BaseCollectedData[] gunList = GetGunList();
        // Tutorial mode resets the scroll index to the top before selecting the requested gun.
        currentIndex = 0;
        Reposition(gunList);
        int targetIndex = GetIndexByGunId(gunList, gunID);
        OnSelectItem(GetItemViewByIndex(targetIndex).GetComponent<tk2dUIItem>());
    }

    private void Reposition(BaseCollectedData[] arrayCollectedData)
    {
        int targetIndex = currentIndex;
        for (int i = 0; i < arrayCollectedData.Length; i++)
        {
            if (((GunCollectedData) arrayCollectedData[i]).IsNew)
            {
                targetIndex = 0;
                break;
            }
        }
        // The index becomes a 0 to 1 scroll fraction; for example, index 3 in a list of 7 gives 3
        // / 6 = 0.5.
        scrollArea.Value = (float) targetIndex / (arrayCollectedData.Length - 1);
    }

    private BaseCollectedData[] GetGunList()
    {
        var allGunIds = GlobalData.GunDataHandler.Instance.Config.GetAllGuns();
        List<GunCollectedData> result = new List<GunCollectedData>();
        for (int i = 0; i < allGunIds.Count; i++)
        {
            GunCollectedData data = GunInventoryTools.GetGun(allGunIds[i]);
            result.Add(data);
        }
        
        GunInventoryTools.SortGunList(result);
        return result.ToArray();
    }

    /// <summary>
    /// Matches on CollectId and returns -1 when no entry matches.
    /// </summary>
    private int GetIndexByGunId(BaseCollectedData[] arrayCollectedData, int targetId)
    {
        for (int i = 0; i < arrayCollectedData.Length; i++)
        {
            if (arrayCollectedData[i].CollectId == targetId)
            {
                return i;
            }
        }
        return -1;
    }

    protected override int GetInitSelectIndex(BaseCollectedData[] arrayCollectedData)
    {
        // The first selection goes to the gun equipped in Slot2.
        int selectGun = GunInventoryTools.GetEquippedGunId(GunSlot.Slot2);
        return GetIndexByGunId(arrayCollectedData, selectGun);
    }

    protected override string GetRowPrefabPath()
    {
        return "UiGame/Inventory/GunInventoryRow";
    }

    protected override void OnSelectItem(tk2dUIItem target)
    {
        base.OnSelectItem(target);
        GunBagItemView gunItemView = target.GetComponent<GunBagItemView>();
        GunCollectedData gun = gunItemView.GetGunCollectedData();
        // The new flag is cleared on the shared data object and the marker is redrawn at once,
        // before the selected gun id is dispatched.
        gun.IsNew = false;
        gunItemView.DisplayIsNew();
        SignalManager.Instance.onInventorySelectGunSignal.Dispatch(gun.GunId);
    }
}
