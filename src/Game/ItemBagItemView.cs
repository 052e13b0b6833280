using PlayerData;

/// <summary>An item in the armory's item list: its icon and how many the player holds.</summary>
public class ItemBagItemView : BaseInventoryItemView
{
    private ItemType Type
    {
        get { return (ItemType)collectedData.CollectId; }
    }

    protected override void SetIcon()
    {
        ItemHelper.SetItemIcon(iconSprite, Type);
    }

    protected override string GetName()
    {
        return Type + " x" + PlayerDataHandler.Instance.Data.ItemInventory.GetItemByType(Type).Quantity;
    }
}
