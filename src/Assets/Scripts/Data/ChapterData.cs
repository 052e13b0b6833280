using System;
using ApplicationCore.HelperComponent;
using UnityEngine;

/// <summary>
/// ChapterData provide the data that make up the chapter.
/// It is serialized to JSON and stored in the Resources folder.
/// </summary>
[Serializable]
public class ChapterData
{
    [SerializeField]
    private int id;

    [SerializeField]
    private string nameChapter;

    [SerializeField]
    private int[] rewardThresholds;

    [SerializeField]
    private Box[] gifts;

    public int ID
    {
        get
        {
            return this.id;
        }
    }

    public string NameChapter
    {
        get
        {
            return this.nameChapter;
        }
    }

    /// <summary>
    /// Try to encode everything into a single array of condition
    /// 1 - 3 0 1 2
    /// 2 - 6 3 4 5
    /// 3 - 9 6 7 8
    /// </summary>
    public int[] GetRewardThresholds(LevelHardness hardness)
    {
        int[] thresholds = new int[3];
        for (int i = 0; i < thresholds.Length; i++)
        {
            // Hardness 2 reads slots 3, 4 and 5. A hardness below 1, or one past the array,
            // throws.
            thresholds[i] = this.rewardThresholds[((int)hardness - 1) * 3 + i];
        }

        return thresholds;
    }

    public BoxElement GetReward(LevelHardness hardness, int rewardOrder)
    {
        // Same layout as the thresholds: hardness 2 with rewardOrder 1 reads gifts[4]. rewardOrder
        // must be 0 to 2.
        return this.gifts[((int)hardness - 1) * 3 + rewardOrder].GetFirstBoxElement();
    }
}
