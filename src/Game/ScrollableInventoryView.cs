using System;
using UnityEngine;

/// <summary>
/// A scrolling list of collected things shown in rows loaded from a prefab; a click selects one.
/// (Its logic comes with the shop issue.)
/// </summary>
public abstract class ScrollableInventoryView : strange.extensions.mediation.impl.View
{
    public tk2dUIScrollableArea scrollArea;

    protected BaseInventoryRowView[] rowViews;
    protected int currentIndex;

    protected abstract string GetRowPrefabPath();

    protected void ShowInventory(BaseCollectedData[] arrayCollectedData)
    {
        throw new NotImplementedException();
    }

    protected void RefreshInventory(BaseCollectedData[] arrayCollectedData)
    {
        throw new NotImplementedException();
    }

    protected BaseInventoryItemView GetItemViewByIndex(int index)
    {
        throw new NotImplementedException();
    }

    protected virtual int GetInitSelectIndex(BaseCollectedData[] arrayCollectedData)
    {
        throw new NotImplementedException();
    }

    protected virtual void OnSelectItem(tk2dUIItem target)
    {
        throw new NotImplementedException();
    }

    public void Hide()
    {
        throw new NotImplementedException();
    }
}
