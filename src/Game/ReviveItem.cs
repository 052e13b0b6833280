/// <summary>The revive item: kept hidden beside the player; using one brings the player back with full health and shield.</summary>
public class ReviveItem : BaseItemBehavior
{
    public override void ActivateItemEffect()
    {
        GameController.Instance.Revive();
    }
}
