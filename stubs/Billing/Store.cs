// Stand-in for the app store's billing service: the game registers its products with their prices and asks
// for purchases. Every purchase is answered as not paid (cancelled by the player); only a test's own call
// (AnswerPaidForTest) makes the store answer paid for a product. Nothing is charged and nothing goes anywhere.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.StandIn;

public static class Store
{
    private static readonly Dictionary<string, float> prices = new Dictionary<string, float>();
    private static readonly HashSet<string> paidForTest = new HashSet<string>();

    static Store()
    {
        Engine.ResetHooks.Add(() =>
        {
            prices.Clear();
            paidForTest.Clear();
        });
    }

    public static void AddProduct(string sku, float price)
    {
        prices[sku] = price;
    }

    /// <summary>The store's price of a product, as it shows it ("$0.99"); empty for a product it does not sell.</summary>
    public static string GetPriceString(string sku)
    {
        float price;
        return sku != null && prices.TryGetValue(sku, out price) ? "$" + price.ToString("0.00", CultureInfo.InvariantCulture) : string.Empty;
    }

    public static float GetPrice(string sku)
    {
        float price;
        return prices.TryGetValue(sku, out price) ? price : 0f;
    }

    /// <summary>Asks the store to buy a product; the answer (paid or not) comes back through the callback.</summary>
    public static void Purchase(string sku, Action<string, bool> onResult)
    {
        bool paid = paidForTest.Remove(sku);
        Debug.Log("Store: purchase of " + sku + (paid ? " paid" : " not paid (cancelled)"));
        onResult(sku, paid);
    }

    /// <summary>For tests only: the next purchase of this product is answered as paid.</summary>
    public static void AnswerPaidForTest(string sku)
    {
        paidForTest.Add(sku);
    }
}
