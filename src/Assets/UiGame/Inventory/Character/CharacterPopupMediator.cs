/*
 * Connects the character panel to the equip-item signal, adding the listener on register and
 * removing it on remove.
 */
using UnityEngine;

public class CharacterPopupMediator : strange.extensions.mediation.impl.Mediator
{
    [Inject] public CharacterPopup view { get; set; }
    [Inject] public Signals.OnInventoryEquipItemSignal onEquipItemSignal { get; set; }

    public override void OnRegister()
    {
        onEquipItemSignal.AddListener(view.OnEquipItem);
    }

    public override void OnRemove()
    {
        onEquipItemSignal.RemoveListener(view.OnEquipItem);
    }
}
