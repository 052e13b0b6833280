/*
 * Describes one wave as parallel arrays, where index i of every array belongs to the same spawn
 * entry.
 */
using System;
using UnityEngine;

[Serializable]
public class WaveInfo
{
    // Set of data of each wave
    public float[] spawnTimeValues;
    public int[] numbers;
    public int[] enemyIDs;
    public float[] hpScales;
    public float[] speedScales;
    public float[] sizeScales;
    public int[] spawningGates;

    public int TotalEnemy()
    {
        int result = 0;
        for (int i = 0; i < numbers.Length; i++)
        {
            // Adds up the counts of all entries; for example, numbers [5, 3] gives 8.
            result += numbers[i];
        }
        return result;
    }
}
