using System;

/// <summary>Opens loot boxes into guns. (Comes with the rewards issue.)</summary>
public static class LootBoxTools
{
    public static LootBoxReward[] OpenBoxes(int[] boxIds)
    {
        throw new NotImplementedException();
    }
}
