using System;
using UnityEngine;

/// <summary>An item's button in a level: its quantity, and its effect when used. (Comes with the items issue.)</summary>
public abstract class BaseItemBehavior : MonoBehaviour
{
    public int EquipedQuantity
    {
        set { throw new NotImplementedException(); }
    }

    public void RegisterUIComponents()
    {
        throw new NotImplementedException();
    }

    public void DisableButton()
    {
        throw new NotImplementedException();
    }

    public abstract void ActivateItemEffect();
}
