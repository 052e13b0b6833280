using UnityEngine;
using System;
using System.Collections.Generic;
using GlobalData;
using ApplicationCore.Singletons;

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

            DateTime lastClaimDate = TimeUtilites.ConvertEpochTimeToDateTime(board.lastClaimTime);
            DateTime nowDate = System.DateTime.Now;
            if(nowDate.Day > lastClaimDate.Day || nowDate.Month > lastClaimDate.Month || nowDate.Year > lastClaimDate.Year)
            {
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

        SignboardData data = SingletonMonoBehaviour<EventDataHandler>.Instance.Subcription.GetSignboard(boardID);
        if(EventHelper.IsMatchedTargetLevel(data.targetLevel) == false)
        {
            return;
        }

        List<SignboardProgress> list = new List<SignboardProgress>(boards);
        list.Add(new SignboardProgress(boardID, data.rewards.Length));
        boards = list.ToArray();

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
