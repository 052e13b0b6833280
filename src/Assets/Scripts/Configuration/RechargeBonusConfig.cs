/*
 * Holds the recharge bonus event settings parsed from JSON and narrows its reward list to entries
 * whose available count is above zero. Each query scans rewardConfig in order and returns a newly
 * built array, so callers can change the result without touching the config.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class RechargeBonusConfig
{
    public int eventDuration;
    public int targetLevel;
    public RechargeBonusReward[] rewardConfig = new RechargeBonusReward[0];

    public RechargeBonusReward[] GetAvailableRewards()
    {
        List<RechargeBonusReward> resultRewards = new List<RechargeBonusReward>();
        for (int i = 0; i < rewardConfig.Length; i++)
        {
            if (rewardConfig[i].available > 0)
            {
                resultRewards.Add(rewardConfig[i]);
            }
        }

        return resultRewards.ToArray();
    }

    public int[] GetAvailableRewardIDs()
    {
        List<int> resultIDs = new List<int>();
        for (int i = 0; i < rewardConfig.Length; i++)
        {
            if (rewardConfig[i].available > 0)
            {
                resultIDs.Add(rewardConfig[i].id);
            }
        }

        return resultIDs.ToArray();
    }

    public RechargeBonusReward GetReward(int id)
    {
        for (int i = 0; i < rewardConfig.Length; i++)
        {
            // Both the id and a positive available count must match. With duplicate ids the first
            // available entry wins, and if none matches the method returns null.
            if (rewardConfig[i].id == id && rewardConfig[i].available > 0)
            {
                return rewardConfig[i];
            }
        }

        return null;
    }
}
