using System;
using UnityEngine;

/// <summary>The item buttons' prefabs and the items' data. (Comes with the items issue.)</summary>
public static class ItemPrefabsManager
{
    public static GameObject GetPrefab(ItemType type)
    {
        throw new NotImplementedException();
    }

    public static BaseItemData GetItemData(ItemType type)
    {
        throw new NotImplementedException();
    }
}
