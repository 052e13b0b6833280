using UnityEngine.Events;

/// <summary>Loot boxes to open (their ids) and what runs when they have been shown.</summary>
public class OpenBoxParameter
{
    public int[] boxIds;
    public UnityEvent callback;

    public OpenBoxParameter(int[] boxIds, UnityEvent callback)
    {
        this.boxIds = boxIds;
        this.callback = callback;
    }
}
