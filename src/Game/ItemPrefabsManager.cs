using UnityEngine;

/// <summary>The items' data and their in-level button prefabs, loaded from Resources by the item's name.</summary>
public static class ItemPrefabsManager
{
    public const string ITEM_DATA_FOLDER = "Items/Data/";
    public const string ITEM_PREFAB_FOLDER = "Items/Prefabs/";

    public static GameObject GetPrefab(ItemType type)
    {
        return Resources.Load<GameObject>(ITEM_PREFAB_FOLDER + type);
    }

    public static BaseItemData GetItemData(ItemType type)
    {
        return Resources.Load<BaseItemData>(ITEM_DATA_FOLDER + type);
    }
}
