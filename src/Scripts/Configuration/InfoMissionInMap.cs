/*
 * A serializable mission entry with an id, an item type and a required count, which defaults to 1.
 */
using System;
using UnityEngine;

[System.Serializable]
public class InfoMissionInMap
{
    public int idMission;
    public int typeItem;
    public int request = 1;
}
