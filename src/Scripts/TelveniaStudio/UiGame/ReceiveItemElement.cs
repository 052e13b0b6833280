/*
 * Shows one received item as its icon and quantity; the icon comes from the Type of the item data
 * looked up through ItemPrefabsManager, not directly from the passed item.
 */
using UnityEngine;

public class ReceiveItemElement : MonoBehaviour
{
    [SerializeField]
    private tk2dSprite itemIcon;
    [SerializeField]
    private tk2dTextMesh itemText;

    public void Show(ItemType item, int quantity)
    {
        gameObject.SetActive(true);

        BaseItemData itemData = ItemPrefabsManager.GetItemData(item);
        ItemHelper.SetItemIcon(itemIcon, itemData.Type);
        itemText.text = quantity.ToString();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
