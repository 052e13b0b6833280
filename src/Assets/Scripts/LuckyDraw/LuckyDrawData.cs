/// <summary>
/// JSON lucky-draw config: parallel id, probability and quantity arrays, plus a gift [id, quantity]
/// pair.
/// </summary>
[System.Serializable]
public class LuckyDrawData
{
    public int[] ids;
    public int[] probabilities;
    public int[] quantities;
    public int[] gift;
}
