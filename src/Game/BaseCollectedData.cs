using System;
using UnityEngine;

/// <summary>Something the player owns or can pick in a list, by its id.</summary>
[Serializable]
public class BaseCollectedData
{
    [SerializeField]
    private int collectId;

    public BaseCollectedData(int collectId)
    {
        this.collectId = collectId;
    }

    public int CollectId
    {
        get { return this.collectId; }
    }
}
