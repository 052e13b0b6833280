using UnityEngine;

/// <summary>An item's data: which item it is.</summary>
public class BaseItemData : ScriptableObject
{
    [SerializeField]
    private ItemType type;

    public ItemType Type
    {
        get { return type; }
    }
}
