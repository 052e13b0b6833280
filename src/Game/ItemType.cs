/// <summary>
/// The items of the inventory. The numbers are the ids that the data uses for them (shop products,
/// level gifts, lucky draw); EveryThing is the id of mastery points.
/// </summary>
public enum ItemType
{
    Gold = 1000,
    AttackBooster = 1001,
    Heal = 1002,
    GoldenCall = 1003,
    Revive = 1004,
    EveryThing = 10000
}
