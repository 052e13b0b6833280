/*
 * Keeps saved progress for two events, and both read their configuration from the EventDataHandler
 * singleton. RechargeEventProgress adds up a recharged amount, fixes the event window in epoch
 * seconds on first init, and records one state per reward as thresholds are reached and rewards
 * are claimed. SubcriptionProgress holds the unlocked signboards, and each SignboardProgress keeps
 * one state per day. When ActivateRewards sees a new calendar day since the last claim, it
 * completes the board's first InProgress day so that ClaimBoard can mark it Claimed.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using GlobalData;
using ApplicationCore.Singletons;

/// <summary>
/// An activation or expiration time of -1 means the event window has not been set yet.
/// </summary>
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
        // The window is set once: after activationTime holds a positive value, later calls keep
        // the original window.
        if(activationTime > 0)
        {
            return;
        }

        DateTime time = System.DateTime.Now;
        // The window starts at local midnight of the current day and lasts eventDuration days;
        // e.g. a call at 15:40 with a duration of 7 gives a window from 00:00 today to 00:00 seven
        // days later.
        DateTime startEvent = new DateTime(time.Year, time.Month, time.Day, 0, 0, 0);
        DateTime endEvent = startEvent.AddDays(SingletonMonoBehaviour<EventDataHandler>.Instance.RechargeBonus.eventDuration);

        // Both bounds are stored as whole seconds since TimeUtilites.EpochStart, and the cast
        // drops any fraction.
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

        // A reward with no stored entry reports InProgress.
        return EventRewardState.InProgress;
    }

    public void UpdateRechargeAmount(float increment)
    {
        // Every call checks all available rewards against the new total. Rewards that are already
        // recorded go through SetRewardState, which never lowers a state, so a Claimed reward
        // stays Claimed. E.g. adding 20 to a total of 30 marks each reward with a threshold at or
        // below 50 as Completed.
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
        // expandable is false, so claiming a reward that has no entry does nothing.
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

    /// <summary>
    /// An existing entry changes only when the new state compares greater in the EventRewardState
    /// order. A missing entry is appended only when expandable is true, by copying the array into a
    /// list and back.
    /// </summary>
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

    /// <summary>
    /// Returns the first entry with a matching ID, or null when there is none.
    /// </summary>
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

[System.Serializable]
public class RechargeEventState
{
    [SerializeField] public int rewardID;
    [SerializeField] public EventRewardState state;

    public RechargeEventState()
    {
    }

    public RechargeEventState(int rewardID, EventRewardState state)
    {
        this.rewardID = rewardID;
        this.state = state;
    }
}

[System.Serializable]
public class SubcriptionProgress
{
    [SerializeField] private SignboardProgress[] boards;

    public SubcriptionProgress()
    {
        boards = new SignboardProgress[0];
    }

    public void Init()
    {
        //add free board if init
        if(boards.Length > 0)
        {
            return;
        }

        // This point is reached only while no board exists, so the free board is offered once;
        // UnlockBoard can still refuse it on the target level check.
        int boardID = SingletonMonoBehaviour<EventDataHandler>.Instance.Subcription.GetFreeSignboardID();
        UnlockBoard(boardID);
    }

    public void ActivateRewards()
    {
        long time = TimeUtilites.GetCurrentTime();
        for(int i = 0; i < boards.Length; ++i)
        {
            SignboardProgress board = boards[i];
            //skip claimable reward
            if(board.IsRewardClaimable())
            {
                continue;
            }

            // A new day counts when any of day, month or year is larger than at the last claim;
            // e.g. a claim on the 31st followed by now on the 1st of the next month passes through
            // the month test.
            DateTime lastClaimDate = TimeUtilites.ConvertEpochTimeToDateTime(board.lastClaimTime);
            DateTime nowDate = System.DateTime.Now;
            if(nowDate.Day > lastClaimDate.Day || nowDate.Month > lastClaimDate.Month || nowDate.Year > lastClaimDate.Year)
            {
                // ActivateReward completes at most one day, and boards with an unclaimed Completed
                // day are skipped, so this path leaves at most one claimable day per board.
                board.ActivateReward();
            }
        }
    }

    public void UnlockBoard(int boardID)
    {
        if(IsBoardUnlocked(boardID))
        {
            return;
        }

        // The signboard data sets the number of days (one per reward) and the level check; a board
        // that fails the check is not added.
        SignboardData data = SingletonMonoBehaviour<EventDataHandler>.Instance.Subcription.GetSignboard(boardID);
        if(EventHelper.IsMatchedTargetLevel(data.targetLevel) == false)
        {
            return;
        }

        List<SignboardProgress> list = new List<SignboardProgress>(boards);
        list.Add(new SignboardProgress(boardID, data.rewards.Length));
        boards = list.ToArray();

        // Daily activation runs for all boards straight after the add, so the new board's first
        // day is checked at once.
        ActivateRewards();
    }

    public int ClaimBoard(int boardID)
    {
        SignboardProgress board = GetBoard(boardID);
        return board.ClaimReward();
    }

    public bool IsBoardUnlocked(int boardID)
    {
        SignboardProgress board = GetBoard(boardID);
        if(board != null)
        {
            return true;
        }

        return false;
    }

    public bool IsBoardClaimable(int boardID)
    {
        SignboardProgress board = GetBoard(boardID);
        if(board == null)
        {
            return false;
        }

        return board.IsRewardClaimable();
    }

    public bool IsBoardExpiried(int boardID)
    {
        SignboardProgress board = GetBoard(boardID);
        if(board == null)
        {
            return false;
        }

        // A board counts as expired only strictly after its expirationTime; an unknown board
        // reports false.
        return TimeUtilites.GetCurrentTime() > board.expirationTime;
    }

    public SignboardProgress GetBoard(int boardID)
    {
        for(int i = 0; i < boards.Length; ++i)
        {
            if(boards[i].boardID == boardID)
            {
                return boards[i];
            }
        }

        return null;
    }
}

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

    /// <summary>
    /// days is the reward count, and each day's state starts at the enum's default value. The board
    /// expires days days after local midnight today; e.g. unlocked at 18:00 with 7 rewards, it
    /// expires at 00:00 seven days later.
    /// </summary>
    public SignboardProgress(int boardID, int days)
    {
        this.boardID = boardID;
        this.expirationTime = GetExpirationTime(days);
        this.lastClaimTime = 0;
        this.states = new EventRewardState[days];
    }

    public void ActivateReward()
    {
        // The scan runs in day order and completes only the first InProgress day. A Completed day
        // met first stops the scan, so a pending claim blocks further activation; Claimed days are
        // passed over.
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

        // The claim time is stamped even when nothing was claimed (claimIndex -1), which holds
        // back the next daily activation until a later calendar day.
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
