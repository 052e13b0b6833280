namespace Guns
{
    /// <summary>The best stats that guns of one type reach, fully upgraded: the length of the armory's stat bars.</summary>
    public class GunMaxValue
    {
        public int maxAttack;
        public int maxFirerate;
        public int maxReloadSpeed;
        public int maxAOE;
    }
}
