/*
 * Looks up shop products in the array parsed from JSON, by type, numeric id or store SKU, scanning
 * in order and returning the first match.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ShopConfig
{
    public ShopProductData[] shopConfig = new ShopProductData[0];

    public ShopProductData[] GetProductsByType(ShopProductType type)
    {
        List<ShopProductData> shopProducts = new List<ShopProductData>();
        for (int i = 0; i < shopConfig.Length; i++)
        {
            // Only the by-type listing hides entries whose available is zero or less; GetProduct
            // and GetProductBySku return such entries anyway.
            if (shopConfig[i].type == type && shopConfig[i].available > 0)
            {
                shopProducts.Add(shopConfig[i]);
            }
        }

        return shopProducts.ToArray();
    }

    public ShopProductData GetProduct(int id)
    {
        for(int i = 0; i < shopConfig.Length; i++)
        {
            if (shopConfig[i].id == id)
            {
                return shopConfig[i];
            }
        }

        // The default for this class type is null, so callers must check for an id that is not
        // found.
        return default(ShopProductData);
    }

    public ShopProductData GetProductBySku(string sku)
    {
        for (int i = 0; i < shopConfig.Length; i++)
        {
            // Each entry scanned must have a non-null sku, because Equals is called on it.
            if (shopConfig[i].sku.Equals(sku))
            {
                return shopConfig[i];
            }
        }

        return default(ShopProductData);
    }
}
