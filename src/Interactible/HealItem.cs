using System;

namespace Interactible
{
    /// <summary>The heal item. (Comes with the items issue.)</summary>
    public class HealItem : BaseItemBehavior
    {
        public override void ActivateItemEffect()
        {
            throw new NotImplementedException();
        }
    }
}
