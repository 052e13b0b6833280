/// <summary>Whether an object (EnableByTutorial) is shown only in the tutorial level (Enable) or hidden there (Disable).</summary>
public enum StateInTutorial
{
    Enable = 0,
    Disable = 1
}
