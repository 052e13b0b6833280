using System.Collections;
using Guns;
using UnityEngine;

namespace Item
{
    /// <summary>
    /// The attack booster item: for a while the guns hit harder and the crosshair takes the boost colour; a booster
    /// used while another runs adds its whole time.
    /// </summary>
    public class AttackBoosterItem : BaseItemBehavior
    {
        [SerializeField]
        private float attackMultiply = 2f;

        [SerializeField]
        private float duration = 10f;

        private float boostEnd;

        public override void ActivateItemEffect()
        {
            GunList guns = FindObjectOfType<GunList>();
            boostEnd = Mathf.Max(boostEnd, Time.time) + duration;
            guns.StartCoroutine(Boost(guns, FindObjectOfType<UiGameplayController>().crosshair));
        }

        private IEnumerator Boost(GunList guns, CrossHairController crosshair)
        {
            SetBoost(guns, crosshair, attackMultiply);
            while (Time.time < boostEnd)
            {
                yield return null;
            }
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
