/*
 * Casting finds the SummonEnemy component once, caches it and calls its Summon.
 */
using UnityEngine;
using Enemies;

public class SummonSkill : IBossSkill {

    SummonEnemy summonComponent;

    public override void CastSkill()
    {
        if(summonComponent == null)
        {
            summonComponent = GetComponent<SummonEnemy>();
        }

        summonComponent.Summon();
    }
}
