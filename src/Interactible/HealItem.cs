using UnityEngine;

namespace Interactible
{
    /// <summary>The heal item: the player gets back a share of the health.</summary>
    public class HealItem : BaseItemBehavior
    {
        [SerializeField]
        private int healPercent = 50;

        /// <summary>
        /// healPercent goes to Heal as a whole percentage, 50 by default, not as a fraction.
        /// </summary>
        public override void ActivateItemEffect()
        {
            MapManager.Instance.AttackTarget.Heal(healPercent);
        }
    }
}
