/*
 * Base for one cell in an inventory grid. Show stores the data and activates the cell, then asks
 * the subclass for the icon and name, so SetIcon and GetName can read collectedData. The index is
 * only stored for the owner to read back.
 */
using UnityEngine;

public abstract class BaseInventoryItemView : MonoBehaviour
{
    public tk2dSprite iconSprite;
    public tk2dTextMesh lbName;
    public GameObject objSelected;
    protected BaseCollectedData collectedData;

    private int viewIndex;

    public virtual void Show(BaseCollectedData collectedData)
    {
        gameObject.SetActive(true);
        this.collectedData = collectedData;
        SetIcon();
        lbName.text = GetName();
    }

    public void SetIndex(int index)
    {
        viewIndex = index;
    }

    public int GetIndex()
    {
        return viewIndex;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public virtual void SetSelected(bool isSelected)
    {
        objSelected.SetActive(isSelected);
    }

    protected abstract void SetIcon();
    protected abstract string GetName();
}
