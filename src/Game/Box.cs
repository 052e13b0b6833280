using System;

/// <summary>A gift: the rewards it holds.</summary>
[Serializable]
public class Box
{
    public BoxElement[] items;

    public BoxElement GetFirstBoxElement()
    {
        return this.items[0];
    }
}
