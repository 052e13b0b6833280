/// <summary>A gun a loot box gave, and whether it was new or an upgrade.</summary>
public class LootBoxReward
{
    public int gunId;
    public GunUpgradeType upgradeType;

    public LootBoxReward(int gunId, GunUpgradeType upgradeType)
    {
        this.gunId = gunId;
        this.upgradeType = upgradeType;
    }
}
