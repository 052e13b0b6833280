using UnityEngine;

/// <summary>The golden call item: it calls the golden box, whose three rewards the win popup gives at the end of the level.</summary>
public class GoldenCallItem : BaseItemBehavior
{
    public bool isGoldenBoxSpawn;

    [SerializeField]
    private Box goldenBox;

    public Box GetGoldenBox()
    {
        return goldenBox;
    }

    public override void ActivateItemEffect()
    {
        isGoldenBoxSpawn = true;
    }
}
