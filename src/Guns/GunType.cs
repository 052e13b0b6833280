namespace Guns
{
    /// <summary>The way a gun fires; the armory compares a gun's stats with the best of its type.</summary>
    public enum GunType
    {
        Automatic = 1,
        SemiAuto = 2,
        Explosive = 3,
        Beam = 4
    }
}
