using UnityEngine;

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
