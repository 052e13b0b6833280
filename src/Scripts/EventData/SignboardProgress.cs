using UnityEngine;
using System;

[System.Serializable]
public class SignboardProgress
{
    [SerializeField] public int boardID;    
    [SerializeField] public long expirationTime;
    [SerializeField] public long lastClaimTime;
    [SerializeField] public EventRewardState[] states;

    public SignboardProgress()
    {
    }

    public SignboardProgress(int boardID, int days)
    {
        this.boardID = boardID;
        this.expirationTime = GetExpirationTime(days);
        this.lastClaimTime = 0;
        this.states = new EventRewardState[days];
    }

    public void ActivateReward()
    {
        for(int i = 0; i < states.Length; ++i)
        {
            if(states[i] == EventRewardState.Completed)
            {
                return;
            }

            if(states[i] == EventRewardState.InProgress)
            {
                states[i] = EventRewardState.Completed;
                return;
            }
        }
    }

    public int ClaimReward()
    {
        int claimIndex = -1;
        for(int i = 0; i < states.Length; ++i)
        {
            if(states[i] == EventRewardState.Completed)
            {
                states[i] = EventRewardState.Claimed;
                claimIndex = i;
                break;
            }
        }

        this.lastClaimTime = TimeUtilites.GetCurrentTime();
        return claimIndex;
    }

    public bool IsRewardClaimable()
    {
        for(int i = 0; i < states.Length; ++i)
        {
            if(states[i] == EventRewardState.Completed)
            {
                return true;
            }
        }

        return false;
    }

    private long GetExpirationTime(int days)
    {
        DateTime time = System.DateTime.Now;
        DateTime startEvent = new DateTime(time.Year, time.Month, time.Day, 0, 0, 0);
        DateTime endEvent = startEvent.AddDays(days);

        return (long)((endEvent - TimeUtilites.EpochStart).TotalSeconds);
    }
}
