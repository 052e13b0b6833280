using ApplicationCore.Singletons;
using Guns;
using UnityEngine;

/// <summary>
/// What a terrain scene holds for the level: the boss spawn point, the spawn gates and the cut-scenes; and the
/// level's controller and player from the gameplay scene loaded beside it (found when first asked for).
/// </summary>
public class MapManager : SingletonMonoBehaviour<MapManager>
{
    public CutSceneManager cutSceneManager;

    [SerializeField] private Transform bossSpawnPoint;
    [SerializeField] private PathsNoisesController pathsNoisesController;

    private GameController gameController;
    private AttackTarget attackTarget;
    private BaseMainCharacter mainCharacter;

    public GameController GameController
    {
        get { return gameController != null ? gameController : (gameController = FindObjectOfType<GameController>()); }
    }

    public AttackTarget AttackTarget
    {
        get { return attackTarget != null ? attackTarget : (attackTarget = FindObjectOfType<AttackTarget>()); }
    }

    public BaseMainCharacter MainCharacter
    {
        get { return mainCharacter != null ? mainCharacter : (mainCharacter = FindObjectOfType<BaseMainCharacter>()); }
    }

    public Transform BossSpawnPoint
    {
        get { return bossSpawnPoint; }
    }

    public PathsNoisesController PathsNoisesController
    {
        get { return pathsNoisesController; }
    }
}
