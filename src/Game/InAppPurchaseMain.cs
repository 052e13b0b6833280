using System;
using UnityEngine;

/// <summary>The game's in-app purchases over the store. (Comes with the shop issue.)</summary>
public class InAppPurchaseMain : MonoBehaviour
{
    public static InAppPurchaseMain Instance;

    public Action a_OpenConnectFailPopUp;
    public Action<string> d_OpenBuyFailPopUp;
    public Action<string> d_OpenBuyCompletePopUp;

    public void BuyItemInApp(string sku)
    {
        throw new NotImplementedException();
    }

    public string GetPriceStr(string sku)
    {
        throw new NotImplementedException();
    }
}
