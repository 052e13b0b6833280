/// <summary>The two gun slots the player takes into a level; the number is the slot's index.</summary>
public enum GunSlot
{
    Slot1 = 0,
    Slot2 = 1
}
