/*
 * Serializable record tying a gun id to a price, clip index and sku.
 */
using UnityEngine;

[System.Serializable]
public class InfoExtendClipData
{
	public int idGun;
	public float price;
	public int indexClipBuy;
	public string sku;
}
