using System;
using ApplicationCore.Singletons;
using Guns;
using UnityEngine;

/// <summary>What a terrain scene holds for the level: its controller, the player, the spawn gates. (Filled with the gameplay issue.)</summary>
public class MapManager : SingletonMonoBehaviour<MapManager>
{
    public CutSceneManager cutSceneManager;

    public GameController GameController
    {
        get { throw new NotImplementedException(); }
    }

    public AttackTarget AttackTarget
    {
        get { throw new NotImplementedException(); }
    }

    public BaseMainCharacter MainCharacter
    {
        get { throw new NotImplementedException(); }
    }

    public Transform BossSpawnPoint
    {
        get { throw new NotImplementedException(); }
    }

    public PathsNoisesController PathsNoisesController
    {
        get { throw new NotImplementedException(); }
    }
}
