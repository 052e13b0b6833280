using System.Collections;
using Guns;
using UnityEngine;

namespace Item
{
    /// <summary>The attack booster item: for a while the guns hit harder and the crosshair takes the boost colour.</summary>
    public class AttackBoosterItem : BaseItemBehavior
    {
        [SerializeField]
        private float attackMultiply = 2f;

        [SerializeField]
        private float duration = 10f;

        public override void ActivateItemEffect()
        {
            GunList guns = FindObjectOfType<GunList>();
            guns.StartCoroutine(Boost(guns, FindObjectOfType<UiGameplayController>().crosshair));
        }

        private IEnumerator Boost(GunList guns, CrossHairController crosshair)
        {
            SetBoost(guns, crosshair, attackMultiply);
            yield return new WaitForSeconds(duration);
            SetBoost(guns, crosshair, 1f);
        }

        private static void SetBoost(GunList guns, CrossHairController crosshair, float multiply)
        {
            foreach (GunController gun in guns.weaponLists)
            {
                gun.AttackPowerMultiply = multiply;
            }
            crosshair.SetCrosshairColor(multiply > 1f);
        }
    }
}
