/*
 * Displays one reward box entry as an icon sprite plus its quantity, and hides itself on request.
 */
using UnityEngine;

public class BoxElementView : MonoBehaviour
{
    [SerializeField]
    private tk2dSprite icon;
    [SerializeField]
    private tk2dTextMesh quantity;

    public void Show(BoxElement box)
    {
        gameObject.SetActive(true);
        // Sprite choice depends on the id range, tested from highest first: at or above
        // ItemType.EveryThing the enum name is the sprite name, from COIN_START_ID up the item
        // icon helper picks it, and otherwise the numeric id is the sprite name.
        if (box.id >= (int)ItemType.EveryThing)
        {
            icon.SetSprite(((ItemType)box.id).ToString());
        }
        else if (box.id >= ItemHelper.COIN_START_ID)
        {
            ItemHelper.SetItemIcon(icon, (ItemType)box.id);
        }
        else
        {
            icon.SetSprite(box.id.ToString());
        }
        quantity.text = box.quantity.ToString();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
