/// <summary>A gun's tier, the middle digit of its id (family * 100 + tier * 10 + type).</summary>
public enum Tier
{
    /// <summary>
    /// These numbers appear in upgrade product ids and in the gun sort key, so changing them
    /// changes both.
    /// </summary>
    Tier1 = 1,
    Tier2 = 2,
    Tier3 = 3
}
