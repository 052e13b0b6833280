using ApplicationCore.Singletons;
using PlayerData;

/// <summary>Whether an event is open to the player: its target level (a level id) is unlocked, or it has none (below 0).</summary>
public static class EventHelper
{
    public static bool IsMatchedTargetLevel(int targetLevel)
    {
        if (targetLevel < 0)
        {
            return true;
        }
        return SingletonMonoBehaviour<PlayerDataHandler>.Instance.Data.PlayerProgress.GetLevelState(targetLevel) >= LevelState.NORMAL_DIFFICULTY_UNLOCKED;
    }
}
