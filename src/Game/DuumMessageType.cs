/// <summary>The kinds of message on the game's event bus (DuumEventManager).</summary>
public enum DuumMessageType
{
    OnTutorialEventFire = 0,
    OnGoldChange = 1,
    OnMasteryPointChange = 2,
    OnKillEnemy = 3,
    EndlessLevelCompleted = 4
}
