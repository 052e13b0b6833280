/*
 * Init stores the selection callback, which a tap on the slot raises with this view's slot.
 * UpdateDisplayItem reads the equipped item types from the player's inventory and shows the icon
 * and count only if that list reaches this slot's index.
 */
using PlayerData;
using UnityEngine;

/// <summary>One of the character's item slots in the armory: the item equipped there and how many; a tap selects the slot.</summary>
public class ItemSlotView : MonoBehaviour
{
    public ItemSlot slot;

    [SerializeField] private tk2dSprite icon;
    [SerializeField] private tk2dTextMesh quantity;
    [SerializeField] private GameObject selectedMark;

    private SelectItemSlotEvent onSelect;

    public void Init(SelectItemSlotEvent onSelect)
    {
        this.onSelect = onSelect;
    }

    public void Select(bool isSelected)
    {
        selectedMark.SetActive(isSelected);
    }

    public void UpdateDisplayItem()
    {
        ItemInventory inventory = PlayerDataHandler.Instance.Data.ItemInventory;
        ItemType[] equipped = inventory.GetEquippedItemTypes();
        // With one equipped type, Slot1 (index 0) shows it and Slot2 (index 1) is hidden.
        bool hasItem = (int)slot < equipped.Length;
        icon.gameObject.SetActive(hasItem);
        quantity.gameObject.SetActive(hasItem);
        if (hasItem)
        {
            ItemHelper.SetItemIcon(icon, equipped[(int)slot]);
            ItemCollectedData item = inventory.GetItemByType(equipped[(int)slot]);
            // An equipped type with no inventory entry shows "0".
            quantity.text = item == null ? "0" : item.Quantity.ToString();
        }
    }

    /// <summary>
    /// Invokes the callback given to Init, so Init must run before the first tap.
    /// </summary>
    private void OnClickSlot()
    {
        onSelect.Invoke(slot);
    }
}
