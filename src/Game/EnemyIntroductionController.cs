using System;
using UnityEngine;

/// <summary>Introduces a new enemy to the player. (Comes with the gameplay issue.)</summary>
public class EnemyIntroductionController : MonoBehaviour
{
    public void IntroduceEnemy()
    {
        throw new NotImplementedException();
    }
}
