/// <summary>What a loot box did with the gun it gave: a new gun (None), or an upgrade of an owned one.</summary>
public enum GunUpgradeType
{
    None = 0,
    Upgrade = 1
}
