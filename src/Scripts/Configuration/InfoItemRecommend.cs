/*
 * A serializable record naming one recommended item by its id.
 */
using System;
using UnityEngine;

[System.Serializable]
public class InfoItemRecommend
{
    public int idItem;
}
