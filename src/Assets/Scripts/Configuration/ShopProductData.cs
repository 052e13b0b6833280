/*
 * One shop entry as parsed from JSON; ShopConfig filters on type and available and matches on id
 * or sku.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ShopProductData
{
    public int id;
    public int available;
    public ShopProductType type;
    public string name;
    public string description;
    public string icon;
    public float realPrice;
    public int goldPrice;
    public int saleValue;
    public int productID;
    public int quantity;
    public string sku;
}
