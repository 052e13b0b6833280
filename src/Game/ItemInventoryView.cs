using System;

/// <summary>The items the player owns for an item slot. (Comes with the armory issue.)</summary>
public class ItemInventoryView : ScrollableInventoryView
{
    public void Show(ItemSlot slot)
    {
        throw new NotImplementedException();
    }

    public void ActivateTutorialMode(ItemType type)
    {
        throw new NotImplementedException();
    }

    protected override string GetRowPrefabPath()
    {
        throw new NotImplementedException();
    }
}
