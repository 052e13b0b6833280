using System;

/// <summary>The armory's equip button for the selected gun. (Comes with the armory issue.)</summary>
public class InventoryGunButtonView : strange.extensions.mediation.impl.View
{
    public void OnSelectGun(int gunId)
    {
        throw new NotImplementedException();
    }

    public void Refresh()
    {
        throw new NotImplementedException();
    }

    public void OnClickEquip()
    {
        throw new NotImplementedException();
    }
}
