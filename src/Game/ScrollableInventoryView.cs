/*
 * Builds and reuses rows of item views for a subclass's data, then selects one item. ShowInventory
 * activates the view, calls RefreshInventory to grow the row list until it fits the data and fill
 * each row, then selects the item at the subclass's initial index through the same OnSelectItem
 * handler a click uses. RefreshInventory never destroys rows: spare rows are hidden and filled
 * again when a later call needs them. Each item view keeps a flat index fixed when its row is
 * created, which GetItemViewByIndex and currentIndex rely on.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A scrolling list of collected things: the data is split into rows made from a row prefab (loaded from
/// Resources), each row showing as many items as its views hold; a click on an item selects it.
/// </summary>
public abstract class ScrollableInventoryView : strange.extensions.mediation.impl.View
{
    public tk2dUIScrollableArea scrollArea;

    protected BaseInventoryRowView[] rowViews = new BaseInventoryRowView[0];
    protected int currentIndex;

    protected abstract string GetRowPrefabPath();

    protected void ShowInventory(BaseCollectedData[] arrayCollectedData)
    {
        gameObject.SetActive(true);
        RefreshInventory(arrayCollectedData);
        currentIndex = GetInitSelectIndex(arrayCollectedData);
        // Empty data, or a negative or too large index from an override, leaves nothing selected.
        if (currentIndex >= 0 && currentIndex < arrayCollectedData.Length)
        {
            OnSelectItem(GetItemViewByIndex(currentIndex).GetComponent<tk2dUIItem>());
        }
    }

    protected void RefreshInventory(BaseCollectedData[] arrayCollectedData)
    {
        GameObject rowPrefab = Resources.Load<GameObject>(GetRowPrefabPath());
        int itemsPerRow = rowPrefab.GetComponent<BaseInventoryRowView>().itemViews.Length;
        // Ceiling division: 7 items with 3 views per row gives (7 + 2) / 3 = 3 rows.
        int rowCount = (arrayCollectedData.Length + itemsPerRow - 1) / itemsPerRow;
        List<BaseInventoryRowView> rows = new List<BaseInventoryRowView>(rowViews);
        Transform content = scrollArea != null ? scrollArea.transform : transform;
        while (rows.Count < rowCount)
        {
            BaseInventoryRowView row = Instantiate(rowPrefab, content).GetComponent<BaseInventoryRowView>();
            for (int i = 0; i < row.itemViews.Length; i++)
            {
                // The index comes from the row's position: the second row created (rows.Count 1)
                // with 3 views gets 3, 4 and 5.
                row.itemViews[i].SetIndex(rows.Count * itemsPerRow + i);
                row.itemViews[i].GetComponent<tk2dUIItem>().OnClickUIItem += OnSelectItem;
            }
            rows.Add(row);
        }
        rowViews = rows.ToArray();
        for (int r = 0; r < rowViews.Length; r++)
        {
            if (r >= rowCount)
            {
                rowViews[r].Hide();
                continue;
            }
            BaseCollectedData[] rowData = new BaseCollectedData[itemsPerRow];
            // A last partial row keeps null slots: 7 items in rows of 3 give row 2 one item and
            // two nulls.
            for (int i = 0; i < itemsPerRow && r * itemsPerRow + i < arrayCollectedData.Length; i++)
            {
                rowData[i] = arrayCollectedData[r * itemsPerRow + i];
            }
            rowViews[r].SetRowData(rowData);
        }
    }

    protected BaseInventoryItemView GetItemViewByIndex(int index)
    {
        int itemsPerRow = rowViews[0].itemViews.Length;
        // Needs at least one row; index 4 with 3 per row is row 1, slot 1.
        return rowViews[index / itemsPerRow].itemViews[index % itemsPerRow];
    }

    protected virtual int GetInitSelectIndex(BaseCollectedData[] arrayCollectedData)
    {
        return 0;
    }

    protected virtual void OnSelectItem(tk2dUIItem target)
    {
        BaseInventoryItemView selected = target.GetComponent<BaseInventoryItemView>();
        foreach (BaseInventoryRowView row in rowViews)
        {
            foreach (BaseInventoryItemView item in row.itemViews)
            {
                item.SetSelected(item == selected);
            }
        }
        currentIndex = selected.GetIndex();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
