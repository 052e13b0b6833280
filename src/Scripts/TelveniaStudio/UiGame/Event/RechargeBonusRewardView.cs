/*
 * Renders one recharge bonus tier. It looks up the reward definition by the row's collect id,
 * reads the player's state for that reward, then shows the reward boxes, a progress label and the
 * state object matching that state. ClaimReward acts only in the Completed state and dispatches
 * the refresh signal that both mediators listen to.
 */
using UnityEngine;
using ApplicationCore.Singletons;
using PlayerData;
using System;

public class RechargeBonusRewardView : BaseInventoryItemView
{
    [SerializeField]
    private BoxElementView[] boxViews;
    [SerializeField]
    private GameObject[] stateObjects;
    private RechargeBonusReward rewardData;
    private EventRewardState rewardState;

    /// <summary>
    /// Progress label, e.g. a total of 4.5 against a threshold of 10 reads 4.50 / 10$.
    /// </summary>
    private const string PROGRESS_FORMAT = "{0} / {1}$";

    public override void Show(BaseCollectedData collectedData)
    {
        gameObject.SetActive(true);

        this.collectedData = collectedData;
        rewardData = GlobalData.EventDataHandler.Instance.RechargeBonus.GetReward(collectedData.CollectId);
        rewardState = PlayerDataHandler.Instance.Data.EventProgress.RechargeEvent.GetRewardState(rewardData.id);
        DisplayReward();
    }

    protected override string GetName()
    {
        return String.Format(PROGRESS_FORMAT, PlayerDataHandler.Instance.Data.EventProgress.RechargeEvent.TotalRecharge.ToString("0.00"), rewardData.threshold);
    }
    //Override . Because boxView display all reward here
    protected override void SetIcon()
    {
        // Box views beyond the reward count are hidden; rewards beyond the box count get no view.
        for (int i = 0; i < boxViews.Length; i++)
        {
            if (i < rewardData.rewards.Length)
            {
                boxViews[i].Show(rewardData.rewards[i]);
            }
            else
            {
                boxViews[i].Hide();
            }
        }
    }

    public override void SetSelected(bool isSelected)
    {
    }

    private void DisplayReward()
    {
        SetIcon();
        lbName.text = GetName();

        // Only the object whose index equals the state's numeric value stays active; if no object
        // has that index, all are hidden.
        for (int i = 0; i < stateObjects.Length; i++)
        {
            stateObjects[i].SetActive(i == (int)rewardState);
        }
    }

    public void ClaimReward()
    {
        if (rewardState != EventRewardState.Completed)
            return;

        // The claim is recorded in event progress before the items are granted and the refresh is
        // dispatched.
        PlayerDataHandler.Instance.Data.EventProgress.RechargeEvent.ClaimReward(rewardData.id);
        RewardTools.CollectRewards(rewardData.rewards);

        SignalManager.Instance.refreshRechargeEventPopupSignal.Dispatch();
    }


}
