/// <summary>The rank of an enemy; id / 100 gives it (1 normal, 2 elite, 3 boss, 4 final boss).</summary>
public enum EnemyType
{
    NORMAL = 1,
    ELITE = 2,
    BOSS = 3,
    FINAL = 4
}
