using System;

namespace Item
{
    /// <summary>The attack booster item. (Comes with the items issue.)</summary>
    public class AttackBoosterItem : BaseItemBehavior
    {
        public override void ActivateItemEffect()
        {
            throw new NotImplementedException();
        }
    }
}
