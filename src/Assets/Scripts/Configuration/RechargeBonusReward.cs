/*
 * One recharge bonus entry; RechargeBonusConfig hides it unless available is above zero.
 */
using System;
using UnityEngine;

[System.Serializable]
public class RechargeBonusReward
{
    public int id;
    public int available;
    public float threshold;
    public BoxElement[] rewards;
}
