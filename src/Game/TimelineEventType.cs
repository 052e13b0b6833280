/// <summary>The moments of a level that its timeline file ("Data/Timelines/...") gives actions to, by these names.</summary>
public enum TimelineEventType
{
    Unknown = 0,
    GameStart = 1,
    WaveStart = 2,
    WaveCleared = 3,
    BossAppear = 4
}
