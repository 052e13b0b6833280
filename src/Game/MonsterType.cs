/// <summary>Whose side a creature is on: a monster that fights the player (also called NORMAL), or the player's minion.</summary>
public enum MonsterType
{
    Monster = 0,
    NORMAL = Monster,
    PlayerMinion = 1
}
