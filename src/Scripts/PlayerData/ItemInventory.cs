/*
 * Serializable record of item quantities by ItemType, plus the item type held in each equipped
 * slot. A new inventory holds only Gold and has no slots; CreateDefaultItems resets it to Gold,
 * AttackBooster and Heal at zero, with the last two equipped. AddItem and ConsumeItem change
 * quantities. EquipItem swaps types between slots when the chosen type is already equipped
 * elsewhere.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ItemInventory
{
    [SerializeField] private ItemCollectedData[] itemStorage;
    [SerializeField] private ItemType[] currentEquippedItems;

    const int DEFAULT_QUANTITY = 0;
    const ItemType DEFAULT_ITEM_1 = ItemType.AttackBooster;
    const ItemType DEFAULT_ITEM_2 = ItemType.Heal;
    const ItemType DEFAULT_ITEM_GOLD = ItemType.Gold;
    const int DEFAULT_GOLD_QUANTITY = 0;

   
    public ItemInventory()
    {
        // With zero slots, EquipItem refuses every slot until CreateDefaultItems sets up two.
        itemStorage = new ItemCollectedData[]{
            new ItemCollectedData(ItemType.Gold, DEFAULT_QUANTITY)
        };

        currentEquippedItems = new ItemType[0];
    }

    public void CreateDefaultItems()
    {
        itemStorage = new ItemCollectedData[]{
            new ItemCollectedData(ItemType.Gold, DEFAULT_QUANTITY),
            new ItemCollectedData(ItemType.AttackBooster, DEFAULT_QUANTITY),
            new ItemCollectedData(ItemType.Heal, DEFAULT_QUANTITY)
        };

        currentEquippedItems = new ItemType[]{
            DEFAULT_ITEM_1,
            DEFAULT_ITEM_2
        };

    }

    public void AddItem(ItemType type, int amount)
    {
        // An existing entry gains amount, and a missing type gets a new entry starting at amount;
        // e.g. Heal at 3 plus AddItem(Heal, 2) gives 5.
        ItemCollectedData item = GetItemByType(type);
        if(item != null)
        {
            item.Quantity += amount;
        }
        else
        {
            List<ItemCollectedData> newStorage = new List<ItemCollectedData>(itemStorage);
            item = new ItemCollectedData(type, amount);
            newStorage.Add(item);
            this.itemStorage = newStorage.ToArray();
        }
    }

    public void EquipItem(ItemType type, ItemSlot slot)
    {
        // Slots outside the array and re-equipping the type a slot already holds are both ignored.
        if((int)slot >= currentEquippedItems.Length || GetEquippedItemBySlot(slot) == type)
        {
            return;
        }

        // If the type sits in another slot, that slot takes the target slot's current type, which
        // swaps the two; e.g. slots [AttackBooster, Heal] and EquipItem(AttackBooster) on the slot
        // with value 1 give [Heal, AttackBooster].
        int currentItemSlot = GetSlotByType(type);
        if(currentItemSlot >= 0)
        {
            ItemType slotTypeMoveOut = GetEquippedItemBySlot(slot);
            currentEquippedItems[currentItemSlot] = slotTypeMoveOut;
        }

        SetEquippedItem(type, slot);
    }

    public bool ConsumeItem(ItemType type, int amount = 1)
    {
        ItemCollectedData item = GetItemByType(type);
        // Fails with no change when the item is missing or too few remain; e.g. holding 2 and
        // asking for 3 returns false and leaves 2.
        if(item == null || item.Quantity < amount)
        {
            return false;
        }

        item.Quantity -= amount;
        return true;
    }

    public ItemCollectedData[] GetEquippedItems()
    {
        List<ItemCollectedData> results = new List<ItemCollectedData>();
        for(int i = 0; i < currentEquippedItems.Length; ++i)
        {
            // Equipped types with no stored entry are skipped, so the result can be shorter than
            // the slot count.
            ItemCollectedData item = GetItemByType(currentEquippedItems[i]);
            if(item != null)
            {
                results.Add(item);
            }
        }

        return results.ToArray();
    }

    public ItemType[] GetEquippedItemTypes()
    {
        return currentEquippedItems;
    }

    public ItemType GetEquippedItemBySlot(ItemSlot slot)
    {
        return currentEquippedItems[(int)slot];
    }

    public ItemCollectedData GetItemByType(ItemType type)
    {
        for(int i = 0; i < itemStorage.Length; ++i)
        {
            if(itemStorage[i].Type == type)
            {
                return itemStorage[i];
            }
        }

        return null;
    }

    private void SetEquippedItem(ItemType type, ItemSlot slot)
    {
        currentEquippedItems[(int)slot] = type;
    }

    private int GetSlotByType(ItemType type)
    {
        for(int i = 0; i < currentEquippedItems.Length; ++i)
        {
            if(currentEquippedItems[i] == type)
            {
                return i;
            }
        }

        return -1;
    }
}
