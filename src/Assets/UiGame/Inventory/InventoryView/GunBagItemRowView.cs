/*
 * Row of gun cells that hands the equipped-id list to each cell; every cell must be a
 * GunBagItemView or the cast throws.
 */
using UnityEngine;

public class GunBagItemRowView : BaseInventoryRowView
{
    public void DisplayEquipped(int[] equippedIds)
    {
        for (int i = 0; i < itemViews.Length; i++)
        {
            ((GunBagItemView) itemViews[i]).DisplayEquipped(equippedIds);
        }
    }
}
