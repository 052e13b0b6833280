/*
 * Shows one reward slot. SetUp takes an [id, quantity] pair, chooses an icon by id, and shows the
 * quantity; GetReward hands that same pair back as a BoxElement.
 */
using UnityEngine;

public class LuckyDrawElement : MonoBehaviour
{
    private int id;
    private int quantity;

    [SerializeField]
    tk2dSprite itemIcon;
    [SerializeField]
    tk2dTextMesh itemQuantity;

    public void SetUp(int[] reward)
    {
        id = reward[0];
        quantity = reward[1];

        // ItemType.EveryThing uses its enum name as the sprite; ids from COIN_START_ID up go
        // through ItemHelper; lower ids use their number.
        if (id == (int)ItemType.EveryThing)
        {
            itemIcon.SetSprite(((ItemType)id).ToString());
        }
        else if (id >= ItemHelper.COIN_START_ID)
        {
            ItemHelper.SetItemIcon(itemIcon, (ItemType)id);
        }
        else
        {
            itemIcon.SetSprite(id.ToString());
        }

        itemQuantity.text = quantity.ToString();
    }

    public BoxElement GetReward()
    {
        return new BoxElement { id = id, quantity = quantity };
    }
}
