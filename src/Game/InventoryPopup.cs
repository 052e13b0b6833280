using System;
using UnityEngine;

/// <summary>The armory's gun page. (Comes with the armory issue.)</summary>
public class InventoryPopup : MonoBehaviour
{
    public void Show()
    {
        throw new NotImplementedException();
    }

    public void Hide()
    {
        throw new NotImplementedException();
    }
}
