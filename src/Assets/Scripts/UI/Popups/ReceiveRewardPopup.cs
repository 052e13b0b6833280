/*
 * Shows received items in a grid of preassigned item views and positions the grid by item count.
 * Show fills one view per item unit and hides the rest, keeps the popup alive across scene loads,
 * and registers Hide with QuanLyScene; Hide destroys the object and removes that registration.
 */
using UnityEngine;

public class ReceiveRewardPopup : MonoBehaviour
{
    public ReceiveItemElement[] itemViews;
    [SerializeField] Transform itemContainer;
    [SerializeField] Vector3 containerOffset;
    [SerializeField] Vector3 containerDefault;
    [SerializeField]
    private int maxItemPerRow;

    public void Show(ReceiveRewardParameters param)
    {
        gameObject.SetActive(true);
        DontDestroyOnLoad(gameObject);

        // Item units beyond the number of itemViews are not shown.
        for (int i = 0; i < itemViews.Length; i++)
        {
            if (i < param.itemUnits.Length)
            {
                itemViews[i].Show(param.itemUnits[i].type, param.itemUnits[i].quantity);
            }
            else
            {
                itemViews[i].Hide();
            }
        }

        itemContainer.localPosition = new Vector3(
            GetOffsetX(param.itemUnits.Length), 
            GetOffsetY(param.itemUnits.Length), 
            containerDefault.z);

        QuanLyScene.Instance.addInfoAction(this.gameObject, "Hide");
    }

    void Hide()
    {
        Destroy(gameObject);
        QuanLyScene.Instance.removeInfoAction(this.gameObject);
    }

    private float GetOffsetX(int size)
    {
        // X moves by one offset per item in the first row, capped at maxItemPerRow: with 5 per
        // row, 3 items give 2 offsets and 7 items give 4.
        return containerDefault.x + containerOffset.x * ((size > maxItemPerRow ? maxItemPerRow : size) - 1);
    }

    private float GetOffsetY(int size)
    {
        // Y moves by one offset per extra row through integer division: with 5 per row, 7 items
        // give (7 - 1) / 5 = 1.
        return containerDefault.y + containerOffset.y * ((size - 1) / maxItemPerRow);
    }
}
