/// <summary>The state of an event reward (recharge bonus, subscription day); it only moves forward.</summary>
public enum EventRewardState
{
    InProgress = 0,
    Completed = 1,
    Claimed = 2
}
