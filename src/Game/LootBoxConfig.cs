using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The loot boxes ("Data/LootBoxConfig"): the box the player earns next, by the number of boxes earned so far
/// (Progress.CurrentBox), with the mastery points it takes; and each box's odds of giving a gun of each tier.
/// Past the end of the list the last box and threshold repeat.
/// </summary>
[Serializable]
public class LootBoxConfig
{
    [Serializable]
    public class LootBox
    {
        public int id;
        public int[] tierOdds;
    }

    [SerializeField]
    private int[] boxOrder;

    [SerializeField]
    private int[] lpThresholds;

    [SerializeField]
    private LootBox[] boxes;

    [NonSerialized]
    private Dictionary<int, LootBox> boxesById;

    public void Prepare()
    {
        this.boxesById = new Dictionary<int, LootBox>();
        for (int i = 0; i < this.boxes.Length; i++)
        {
            this.boxesById[this.boxes[i].id] = this.boxes[i];
        }
    }

    public int GetBoxId(int currentBox)
    {
        return this.boxOrder[Mathf.Min(currentBox, this.boxOrder.Length - 1)];
    }

    public int GetLpThreshold(int currentBox)
    {
        return this.lpThresholds[Mathf.Min(currentBox, this.lpThresholds.Length - 1)];
    }
}
