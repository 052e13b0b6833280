using System;

/// <summary>
/// The bonus gold of a won level, in percent: by the share of health left, by kill, and by the clear time
/// (the first threshold the time is within). Set on GoldRewardHandler in the scene.
/// </summary>
[Serializable]
public class GoldRewardConfig
{
    [Serializable]
    public class BonusGoldByTime
    {
        public int timeThreshold;
        public int bonusGoldPercent;
    }

    public int bonusGoldPercentByHpRemain;
    public int bonusGoldPercentPerKill;
    public BonusGoldByTime[] bonusGoldByTime;
}
