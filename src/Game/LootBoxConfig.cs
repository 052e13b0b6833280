using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The loot boxes ("Data/LootBoxConfig"): the boxes in the order the player earns them (by Progress.CurrentBox,
/// the number earned so far), each with the mastery points it takes; and each box's odds (percent) of giving a gun
/// of each tier.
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

    /// <summary>The box just earned: the callers ask once the exchange has moved the counter on.</summary>
    public int GetBoxId(int currentBox)
    {
        return this.boxOrder[Mathf.Clamp(currentBox - 1, 0, this.boxOrder.Length - 1)];
    }

    public int GetLpThreshold(int currentBox)
    {
        return this.lpThresholds[Mathf.Min(currentBox, this.lpThresholds.Length - 1)];
    }

    public LootBox GetBox(int boxId)
    {
        return this.boxesById[boxId];
    }
}
