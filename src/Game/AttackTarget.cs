using System;
using UnityEngine;

/// <summary>The player as enemies see it: health and shield that their hits lower. (Comes with the gameplay issue.)</summary>
public class AttackTarget : MonoBehaviour, IHarmable
{
    public void TakeHarm(int damage, HarmEffects effect)
    {
        throw new NotImplementedException();
    }

    public void TakeHarm(int damage, float delay, bool isCritical)
    {
        throw new NotImplementedException();
    }
}
