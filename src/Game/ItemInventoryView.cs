/*
 * Show remembers the target slot and builds the list once, then passes it to
 * ScrollableInventoryView.ShowInventory. The base class tracks the selection in currentIndex.
 * Equip turns the selected row back into an ItemType and sends it with the slot on
 * equipItemSignal.
 */
using System.Collections.Generic;
using PlayerData;

/// <summary>
/// The items the player holds (gold aside), for the item slot being changed: one is selected, and the equip
/// button puts it in that slot.
/// </summary>
public class ItemInventoryView : ScrollableInventoryView
{
    private ItemSlot slot;
    private BaseCollectedData[] items;

    public void Show(ItemSlot slot)
    {
        this.slot = slot;
        items = GetItems();
        ShowInventory(items);
    }

    /// <summary>
    /// Reads the list built by Show, so Show must run first; each row whose id matches is selected
    /// through the same path a tap uses.
    /// </summary>
    public void ActivateTutorialMode(ItemType type)
    {
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].CollectId == (int)type)
            {
                OnSelectItem(GetItemViewByIndex(i).GetComponent<tk2dUIItem>());
            }
        }
    }

    public void OnClickEquip()
    {
        // A missing selection or an index past the list sends nothing.
        if (currentIndex >= 0 && currentIndex < items.Length)
        {
            SignalManager.Instance.equipItemSignal.Dispatch((ItemType)items[currentIndex].CollectId, slot);
        }
    }

    protected override string GetRowPrefabPath()
    {
        return "UiGame/Inventory/ItemInventoryRow";
    }

    private static BaseCollectedData[] GetItems()
    {
        List<BaseCollectedData> result = new List<BaseCollectedData>();
        // Enum.GetValues yields ascending ids, so rows follow the ItemType numbers. An entry
        // counts even with quantity 0, and EveryThing is listed if the inventory has it.
        foreach (ItemType type in System.Enum.GetValues(typeof(ItemType)))
        {
            if (type != ItemType.Gold && PlayerDataHandler.Instance.Data.ItemInventory.GetItemByType(type) != null)
            {
                result.Add(new BaseCollectedData((int)type));
            }
        }
        return result.ToArray();
    }
}
