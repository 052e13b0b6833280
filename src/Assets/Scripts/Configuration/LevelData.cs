/*
 * Holds one level's settings as parsed from JSON by JsonUtility: the scene to load, timeline, time
 * limit, star thresholds, suggested items and reward arrays for nine slots. The wave list is not
 * part of the JSON. LevelDataHandler fills ListInfoWave and currentHardness after parsing, so on a
 * freshly parsed object the wave list is empty. The reward getters index the gift array by slot,
 * and GetIdAllEnemyInMap walks the attached waves to collect the enemies the level uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ApplicationCore.HelperComponent;
using UnityEngine;

[System.Serializable]
public class LevelData
{
    [SerializeField]
    private int id;

    [SerializeField]
    private string name = string.Empty;

    [SerializeField]
    private string objective = string.Empty;

    [SceneName]
    [SerializeField]
    private string usedUnityScene = "Level0";

    [SerializeField]
    private string timeline = "Default";

    [SerializeField]
    private int timeMap;

    [SerializeField]
    private int[] timeClearMapCons;  // Star 2 , Star 3

    [SerializeField]
    private int[] hpRemainCons;  // Star 2 , Star 3

    [SerializeField]
    private int[] suggestedItems;

    [SerializeField]
    private Box[] gifts;

    [SerializeField]
    private int[] golds;

    [SerializeField]
    private int[] lootPoints;

    /// <summary>
    /// Marked NonSerialized so JsonUtility skips it, which means it stays null until a caller
    /// assigns ListInfoWave.
    /// </summary>
    [NonSerialized]
    private WaveInfo[] listInfoWave;

    /// <summary>
    /// LevelDataHandler sets this after loading, to the difficulty whose waves it attached.
    /// </summary>
    public int currentHardness;

    public int ID
    {
        get
        {
            return this.id;
        }
        set
        {
            this.id = value;
        }
    }

    public string Name
    {
        get
        {
            return this.name;
        }

        set
        {
            this.name = value;
        }

    }

    public string Objective
    {
        get
        {
            return this.objective;
        }

        set
        {
            this.objective = value;
        }
    }

    /// <summary>
    /// 9 in total, map each 3 for each level
    /// 1 : 2 : 3
    /// 4 : 5 : 6
    /// 7 : 8 : 9
    /// </summary>
    public int[] MasteryPointRewards
    {
        get
        {
            return lootPoints;
        }
    }

    public int[] GoldRewards
    {
        get
        {
            return golds;
        }
        set
        {
            this.golds = value;
        }
    }

    public BoxElement[] ItemRewards
    {
        get
        {
            // Always builds nine entries, one per slot, so gifts must hold at least nine boxes or
            // this throws IndexOutOfRangeException. Each call allocates a new array.
            BoxElement[] rewards = new BoxElement[9];
            for(int i = 0; i < 9; i++)
            {
                rewards[i] = this.gifts[i].GetFirstBoxElement();
            }
            return rewards;
        }
    }

    public string UsedUnityScene
    {
        get
        {
            return this.usedUnityScene;
        }
        set
        {
            this.usedUnityScene = value;
        }
    }

    public string Timeline
    {
        get
        {
            return this.timeline;
        }
    }

    public WaveInfo[] ListInfoWave
    {
        get
        {
            return this.listInfoWave;
        }

        set
        {
            this.listInfoWave = value;
        }
    }

    public int TimeMap
    {
        get
        {
            return this.timeMap;
        }
    }

    public int[] TimeClearMapCons
    {
        get
        {
            return this.timeClearMapCons;
        }

        set
        {
            this.timeClearMapCons = value;
        }
    }

    public int[] HpRemainCons
    {
        get
        {
            return this.hpRemainCons;
        }

        set
        {
            this.hpRemainCons = value;
        }
    }

    public int[] SuggestedItems
    {
        get
        {
            return this.suggestedItems;
        }
    }

    public Box[] Gift
    {
        get
        {
            return this.gifts;
        }
    }

    public List<int> GetIdAllEnemyInMap()
    {
        List<int> enemyIds = new List<int>();
        // ListInfoWave must be assigned first; on a level only parsed from JSON it is null and the
        // foreach throws.
        foreach (WaveInfo infoWave in this.ListInfoWave) {
            foreach (var enemyId in infoWave.enemyIDs) {
                // Keeps only the first occurrence, so the result has no duplicates and stays in
                // first-seen order: waves with ids [101, 102] and [102, 203] give [101, 102, 203].
                if (!enemyIds.Contains(enemyId)) {
                    enemyIds.Add(enemyId);
                }
            }
        }
        return enemyIds;
    }
}
