/*
 * Connects the inventory gun button to the gun-selection and inventory-refresh signals, so the
 * button updates when a gun is picked in the grid or the list refreshes. Both listeners are
 * removed when the mediator is removed.
 */
using Guns;
using UnityEngine;

public class InventoryGunButtonMediator : strange.extensions.mediation.impl.Mediator
{
    [Inject] public InventoryGunButtonView view { get; set; }
    [Inject] public Signals.OnInventorySelectGunSignal onSelectGunSignal { get; set; }
    [Inject] public Signals.GunInventoryRefreshSignal refreshSignal { get; set; }
    
    public override void OnRegister()
    {
        onSelectGunSignal.AddListener(view.OnSelectGun);
        refreshSignal.AddListener(view.Refresh);
    }

    public override void OnRemove()
    {
        onSelectGunSignal.RemoveListener(view.OnSelectGun);
        refreshSignal.RemoveListener(view.Refresh);
    }
}
