/*
 * Mediator that subscribes the popup's Show to the recharge refresh signal on register and
 * unsubscribes on removal, so each dispatch, such as after a claim, redraws and shows the popup.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

public class RechargeBonusPopupMediator : Mediator
{
    [Inject]
    public RechargeBonusPopup view { get; set; }

    [Inject]
    public Signals.RefreshRechargeEventPopupSignal refreshSignal { get; set; }

    public override void OnRegister()
    {
        refreshSignal.AddListener(view.Show);
    }

    public override void OnRemove()
    {
        refreshSignal.RemoveListener(view.Show);
    }
}
