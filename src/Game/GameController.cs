using System;
using System.Collections.Generic;
using Enemies;
using UnityEngine;

/// <summary>The level flow: waves, kills, score, time, the end of the level. (Its logic comes with the gameplay issue.)</summary>
public class GameController : MonoBehaviour
{
    public static GameController Instance;
    public static int death_count;

    public BaseEnemy finalBoss;
    public int countEnemyFull;
    public LevelData testShow;

    public LevelData CurrentLevelData
    {
        get { throw new NotImplementedException(); }
    }

    public List<BaseEnemy> Enemies
    {
        get { throw new NotImplementedException(); }
    }

    public List<BaseEnemy> PlayerMinions
    {
        get { throw new NotImplementedException(); }
    }

    public EnemyFactory EnemyFactory
    {
        get { throw new NotImplementedException(); }
    }

    public void updateUICountEnemy()
    {
        throw new NotImplementedException();
    }

    public void OnKillEnemy(int enemyId)
    {
        throw new NotImplementedException();
    }

    public void Score(int score)
    {
        throw new NotImplementedException();
    }

    public void StartGame()
    {
        throw new NotImplementedException();
    }

    public void StartGameTimer()
    {
        throw new NotImplementedException();
    }

    public void GenerateNewWave()
    {
        throw new NotImplementedException();
    }

    public void SpawnAMinion()
    {
        throw new NotImplementedException();
    }
}
