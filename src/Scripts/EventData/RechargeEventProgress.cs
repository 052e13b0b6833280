using UnityEngine;
using System;
using System.Collections.Generic;
using GlobalData;
using ApplicationCore.Singletons;

[System.Serializable]
public class RechargeEventProgress
{
    [SerializeField] private float rechargedAmount; 
    [SerializeField] private long expirationTime;
    [SerializeField] private long activationTime;
    [SerializeField] private RechargeEventState[] rewardStates;

    public RechargeEventProgress()
    {
        rechargedAmount = 0f;
        expirationTime = -1;
        activationTime = -1;
        rewardStates = new RechargeEventState[0];
    }

    public float TotalRecharge
    {
        get
        {
            return rechargedAmount;
        }
    }

    public long ActivationTime
    {
        get
        {
            return activationTime;
        }
    }

    public long ExpirationTime
    {
        get
        {
            return expirationTime;
        }
    }

    public void InitEventTime()
    {
        if(activationTime > 0)
        {
            return;
        }

        DateTime time = System.DateTime.Now;
        DateTime startEvent = new DateTime(time.Year, time.Month, time.Day, 0, 0, 0);
        DateTime endEvent = startEvent.AddDays(SingletonMonoBehaviour<EventDataHandler>.Instance.RechargeBonus.eventDuration);

        activationTime = (long)((startEvent - TimeUtilites.EpochStart).TotalSeconds);
        expirationTime = (long)((endEvent - TimeUtilites.EpochStart).TotalSeconds);
    }

    public EventRewardState GetRewardState(int rewardID)
    {
        RechargeEventState rewardState = GetReward(rewardID);
        if(rewardState != null)
        {
            return rewardState.state;
        }

        return EventRewardState.InProgress;
    }

    public void UpdateRechargeAmount(float increment)
    {
        rechargedAmount += increment;
        RechargeBonusReward[] rewards = SingletonMonoBehaviour<EventDataHandler>.Instance.RechargeBonus.GetAvailableRewards();
        for(int i = 0; i < rewards.Length; ++i)
        {
            if(rechargedAmount >= rewards[i].threshold)
            {
                SetRewardState(rewards[i].id, EventRewardState.Completed, true);
            }
        }
    }

    public void ClaimReward(int rewardID)
    {
        SetRewardState(rewardID, EventRewardState.Claimed, false);
    }

    public bool HasClaimableReward()
    {
        for(int i = 0; i < rewardStates.Length; ++i)
        {
            if(rewardStates[i].state == EventRewardState.Completed)
            {
                return true;
            }
        }

        return false;
    }

    private void SetRewardState(int rewardID, EventRewardState state, bool expandable)
    {
        RechargeEventState rewardState = GetReward(rewardID);
        if(rewardState != null)
        {
            if(rewardState.state < state)
            {
                rewardState.state = state;
            }
        }
        else if(expandable)
        {
            List<RechargeEventState> list = new List<RechargeEventState>(rewardStates);
            list.Add(new RechargeEventState(rewardID, state));
            rewardStates = list.ToArray();
        }
    }

    private RechargeEventState GetReward(int rewardID)
    {
        for(int i = 0; i < rewardStates.Length; ++i)
        {
            if(rewardStates[i].rewardID == rewardID)
            {
                return rewardStates[i];
            }
        }

        return null;
    }
}
