/// <summary>
/// Something that can be hurt: the player takes a hit with its screen effect; an enemy takes damage after a
/// delay, critical or not. A class that is only one of the two throws NotImplementedException for the other.
/// </summary>
public interface IHarmable
{
    void TakeHarm(int damage, HarmEffects effect);
    void TakeHarm(int damage, float delay, bool isCritical);
}
