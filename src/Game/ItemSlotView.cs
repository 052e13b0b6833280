using System;
using UnityEngine;

/// <summary>One of the character's item slots in the armory. (Comes with the armory issue.)</summary>
public class ItemSlotView : MonoBehaviour
{
    public ItemSlot slot;

    public void Init(SelectItemSlotEvent onSelect)
    {
        throw new NotImplementedException();
    }

    public void Select(bool isSelected)
    {
        throw new NotImplementedException();
    }

    public void UpdateDisplayItem()
    {
        throw new NotImplementedException();
    }
}
