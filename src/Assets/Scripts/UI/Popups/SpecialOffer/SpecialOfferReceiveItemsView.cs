/*
 * Shows a row of offered items, one view per item with the rest hidden, and sizes the sliced
 * background and shifts the item container by the item count.
 */
using UnityEngine;

public class SpecialOfferReceiveItemsView : MonoBehaviour
{
    [SerializeField] private tk2dSlicedSprite background;
    [SerializeField] private Transform itemContainer;
    [SerializeField] private ReceiveItemElement[] itemViews;
    [SerializeField] private int containerOffset;
    [SerializeField] private int bgUnitLength;

    public void Show(SpecialOffer.ItemOffer[] items)
    {
        this.gameObject.SetActive(true);

        for (int i = 0; i < itemViews.Length; i++)
        {
            if (i < items.Length)
            {
                itemViews[i].Show(items[i].type, items[i].quantity);
            }
            else
            {
                itemViews[i].Hide();
            }
        }

        // Width grows by bgUnitLength per item plus a fixed 100: 3 items at 120 units give 460.
        background.dimensions = new Vector2(items.Length * bgUnitLength + 100, background.dimensions.y);
        // The container shifts by containerOffset per item after the first: an offset of -60 with
        // 3 items gives x = -120; z is fixed at -1.
        itemContainer.localPosition = new Vector3(containerOffset * (items.Length - 1), 0, -1);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
}
