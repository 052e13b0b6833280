/*
 * Spawns a charge object at each charge point when cast and keeps track of them, so the required
 * PowerBallSkill can add their damage to its thrown ball. Each charge still alive adds
 * damagePerChargeObject to GetTotalDamage, and OnBossThrowBullet destroys the remaining charges
 * and empties the list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace Enemies
{
    [RequireComponent(typeof(PowerBallSkill))]
    public class ChargeSkill : IBossSkill
    {

        [SerializeField] private int damagePerChargeObject;
        [SerializeField] private Transform[] chargePosition;
        [SerializeField] private HarmableEnemyBullet chargePrefab;
        List<HarmableEnemyBullet> chargeProps;
        [SerializeField] private UnityEvent e_OnCastSkill;

        private void OnEnable()
        {
            chargeProps = new List<HarmableEnemyBullet>();
        }

        public override void CastSkill()
        {
            HarmableEnemyBullet chargeItem = null;
            e_OnCastSkill.Invoke();
            // The list is rebuilt on each cast, so charges from an earlier cast are no longer
            // counted or destroyed here.
            chargeProps       = new List<HarmableEnemyBullet>();

            foreach (Transform trans in chargePosition)
            {
                // Each charge is parented to its charge point and follows that transform.
                chargeItem = Instantiate(chargePrefab, trans.position, Quaternion.identity, trans);
                chargeProps.Add(chargeItem);
            }
        }
        //Get total damage
        public int GetTotalDamage()
        {
            int damageForThrowObj = 0;
            foreach (HarmableEnemyBullet bullet in chargeProps)
            {
                // Destroyed charges compare equal to null under Unity's object equality and add
                // nothing; with 5 per charge and three charges of which one was destroyed, the
                // total is 10.
                if (bullet != null)
                {
                    damageForThrowObj += damagePerChargeObject;
                }
            }

            return damageForThrowObj;
        }


        public void OnBossThrowBullet()
        {
            for (int i = chargeProps.Count - 1; i > -1; i--)
            {
                if (chargeProps[i] != null)
                {
                    Destroy(chargeProps[i].gameObject);
                }
            }
            chargeProps.Clear();
        }
    }
}
