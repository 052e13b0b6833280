using ApplicationCore.Singletons;
using PlayerData;
using UnityEngine;

/// <summary>
/// An item's button in a level: it shows how many of the item are equipped; a tap uses one (taken from the
/// ItemInventory and saved) and applies the item's effect; with none left the button is disabled.
/// </summary>
public abstract class BaseItemBehavior : MonoBehaviour
{
    [SerializeField]
    private ItemType type;

    private int quantity;
    private tk2dUIItem button;
    private tk2dTextMesh quantityLabel;

    public int EquipedQuantity
    {
        set
        {
            quantity = value;
            if (quantityLabel != null)
            {
                quantityLabel.text = quantity.ToString();
            }
        }
    }

    public void RegisterUIComponents()
    {
        button = GetComponent<tk2dUIItem>();
        button.OnClick += UseItem;
        quantityLabel = GetComponentInChildren<tk2dTextMesh>();
        EquipedQuantity = quantity;
    }

    public void DisableButton()
    {
        button.enabled = false;
        GetComponent<tk2dSprite>().color = Color.gray;
    }

    /// <summary>Uses one of the item, if there is one left.</summary>
    public void UseItem()
    {
        PlayerDataHandler handler = SingletonMonoBehaviour<PlayerDataHandler>.Instance;
        if (!handler.Data.ItemInventory.ConsumeItem(type))
        {
            return;
        }
        handler.SaveData();
        int left = handler.Data.ItemInventory.GetItemByType(type).Quantity;
        EquipedQuantity = left;
        ActivateItemEffect();
        if (left == 0 && button != null)
        {
            DisableButton();
        }
    }

    public abstract void ActivateItemEffect();
}
