using ApplicationCore.Singletons;
using PlayerData;

/// <summary>
/// The player's gold: the Gold item of the item inventory. A change is saved and told on the event bus
/// (OnGoldChange, with the change and the new total).
/// </summary>
public static class GoldHelper
{
    public static int GetCurrentGold()
    {
        ItemCollectedData gold = Inventory.GetItemByType(ItemType.Gold);
        return gold == null ? 0 : gold.Quantity;
    }

    public static bool IsEnoughGold(int amount)
    {
        return GetCurrentGold() >= amount;
    }

    public static void AddGold(int amount)
    {
        Inventory.AddItem(ItemType.Gold, amount);
        Changed(amount);
    }

    public static void ConsumeGold(int amount)
    {
        if (Inventory.ConsumeItem(ItemType.Gold, amount))
        {
            Changed(-amount);
        }
    }

    private static ItemInventory Inventory
    {
        get { return SingletonMonoBehaviour<PlayerDataHandler>.Instance.Data.ItemInventory; }
    }

    private static void Changed(int amount)
    {
        SingletonMonoBehaviour<PlayerDataHandler>.Instance.SaveData();
        DuumEventManager.Instance.SendMessage(new DuumMessage(DuumMessageType.OnGoldChange, new int[] { amount, GetCurrentGold() }));
    }
}
