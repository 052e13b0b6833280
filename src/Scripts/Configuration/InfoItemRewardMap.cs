/*
 * A serializable record pairing a reward id with a quantity.
 */
using System;
using UnityEngine;

[System.Serializable]
public class InfoItemRewardMap {
	public int idReward;
	public int number;
}
