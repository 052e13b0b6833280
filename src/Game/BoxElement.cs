using System;

/// <summary>One reward: an id (gun or loot box below 1000, item 1000 and up, mastery points 10000) and a quantity.</summary>
[Serializable]
public class BoxElement
{
    public int id;
    public int quantity = 1;
}
