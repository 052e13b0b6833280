/*
 * Wires the gun inventory view to the refresh and equip-changed signals. A refresh rebuilds the
 * list, while an equip change only updates the equipped markers. The view is hidden as soon as it
 * registers.
 */
using UnityEngine;

public class GunInventoryMediator : strange.extensions.mediation.impl.Mediator
{
    [Inject] public GunInventoryView view { get; set; }
    [Inject] public Signals.GunInventoryRefreshSignal refreshSignal { get; set; }
    [Inject] public Signals.OnInventoryEquipGunSignal refreshEquipSignal{ get; set; }
    
    public override void OnRegister()
    {
        refreshSignal.AddListener(view.Refresh);
        refreshEquipSignal.AddListener(view.RefreshEquippedItem);
        view.Hide();
    }

    public override void OnRemove()
    {
        refreshSignal.RemoveListener(view.Refresh);
        refreshEquipSignal.RemoveListener(view.RefreshEquippedItem);
    }
}
