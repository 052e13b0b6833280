using System;
using UnityEngine;

/// <summary>The cross-promotion list: the studio's other games, read from JSON.</summary>
[Serializable]
public class AllMoreGame
{
    public InfoMoreGame[] listgame;

    public static AllMoreGame CreateFromJSON(string jsonString)
    {
        return JsonUtility.FromJson<AllMoreGame>(jsonString);
    }
}
