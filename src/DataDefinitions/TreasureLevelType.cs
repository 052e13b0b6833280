namespace DataDefinitions
{
    /// <summary>The modes of the treasure level; each name is the file of its level data.</summary>
    public enum TreasureLevelType
    {
        None = 0,
        BossFight = 1,
        TimeAttack = 2,
        SameMonster = 3,
        HighSpeed = 4
    }
}
