/// <summary>How a hit on the player shows on the screen (HarmEffectController has a picture for each).</summary>
public enum HarmEffects
{
    Blood = 0,
    BrokenGlass = 1
}
