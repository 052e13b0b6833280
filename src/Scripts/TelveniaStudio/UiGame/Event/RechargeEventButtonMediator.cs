/*
 * Mediator that hooks the button's Refresh to the recharge refresh signal on register and unhooks
 * it on removal, keeping the claimable marker current after claims.
 */
using UnityEngine;
using strange.extensions.mediation.impl;

public class RechargeEventButtonMediator : Mediator
{
    [Inject]
    public RechargeEventButton view { get; set; }

    [Inject]
    public Signals.RefreshRechargeEventPopupSignal refreshSignal { get; set; }

    public override void OnRegister()
    {
        refreshSignal.AddListener(view.Refresh);
    }

    public override void OnRemove()
    {
        refreshSignal.RemoveListener(view.Refresh);
    }
}
