/*
 * Menu button for the recharge event. On Start it destroys itself once the expiration time has
 * passed or the target level doesn't match; otherwise it shows a claimable marker, refreshed again
 * on each refresh signal.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using PlayerData;
using ApplicationCore.Singletons;
using GlobalData;

public class RechargeEventButton : View
{
    [SerializeField]
    private GameObject objClaimable;

    protected override void Start()
    {
       

        if (TimeUtilites.GetCurrentTime() > PlayerDataHandler.Instance.Data.EventProgress.RechargeEvent.ExpirationTime || !IsMatchedLevel())
        {
            //Event expired
            Destroy(gameObject);
            // Needed because Destroy is deferred to the end of the frame, so Refresh would
            // otherwise still run.
            return;
        }
        Refresh();

    }

    private bool IsMatchedLevel()
    {
        return EventHelper.IsMatchedTargetLevel(EventDataHandler.Instance.RechargeBonus.targetLevel);
    }

    public void Refresh()
    {
        objClaimable.SetActive(PlayerDataHandler.Instance.Data.EventProgress.RechargeEvent.HasClaimableReward());
    }
}
