/// <summary>The two item slots the player takes into a level; the number is the slot's index.</summary>
public enum ItemSlot
{
    None = -1,
    Slot1 = 0,
    Slot2 = 1
}
