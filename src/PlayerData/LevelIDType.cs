namespace PlayerData
{
    /// <summary>The kind of a level, read from its id by LevelIDTypeChecker.</summary>
    public enum LevelIDType
    {
        Tutorial,
        Normal,
        Treasure,
        Endless
    }
}
