using UnityEngine.Events;

/// <summary>What the open-box popup shows, one reward after another, and what runs when it is done.</summary>
public class ShowOpenBoxParameters
{
    public LootBoxReward[] rewardData;
    public UnityEvent callback;

    public ShowOpenBoxParameters(LootBoxReward[] rewardData) : this(rewardData, new UnityEvent())
    {
    }

    public ShowOpenBoxParameters(LootBoxReward[] rewardData, UnityEvent callback)
    {
        this.rewardData = rewardData;
        this.callback = callback;
    }
}
