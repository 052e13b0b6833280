/*
 * Fills one row of cell views from a data array. Cells past the end of the array, or with null
 * data, are hidden, and data beyond the number of cells is ignored.
 */
using UnityEngine;

public class BaseInventoryRowView : MonoBehaviour
{
    public BaseInventoryItemView[] itemViews;

    public void SetRowData(BaseCollectedData[] rowData)
    {
        gameObject.SetActive(true);
        for (int i = 0; i < itemViews.Length; i++)
        {
            if (i < rowData.Length && rowData[i] != null)
            {
                itemViews[i].Show(rowData[i]);
            }
            else
            {
                itemViews[i].Hide();
            }
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
