/// <summary>What the receive-reward popup lists.</summary>
public class ReceiveRewardParameters
{
    public ItemReceiveUnit[] itemUnits;

    public ReceiveRewardParameters(ItemReceiveUnit[] itemUnits)
    {
        this.itemUnits = itemUnits;
    }
}
