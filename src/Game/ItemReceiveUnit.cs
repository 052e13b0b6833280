/// <summary>One line of the receive-reward popup: an item and how many.</summary>
public class ItemReceiveUnit
{
    public ItemType type;
    public int quantity;

    public ItemReceiveUnit(ItemType type, int quantity)
    {
        this.type = type;
        this.quantity = quantity;
    }
}
