/// <summary>The difficulty a level is played at; the numbers are LevelState's unlocked states.</summary>
public enum LevelHardness
{
    Normal = 1,
    Hard = 2,
    Insane = 3
}
