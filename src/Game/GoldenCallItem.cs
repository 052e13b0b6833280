using System;

/// <summary>The golden call item: it calls a golden box whose rewards the win popup gives. (Comes with the items issue.)</summary>
public class GoldenCallItem : BaseItemBehavior
{
    public bool isGoldenBoxSpawn;

    public Box GetGoldenBox()
    {
        throw new NotImplementedException();
    }

    public override void ActivateItemEffect()
    {
        throw new NotImplementedException();
    }
}
