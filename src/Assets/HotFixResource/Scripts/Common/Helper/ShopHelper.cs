/*
 * Routes shop purchases. OpenShop stores the product type for ProductType to report after it loads
 * the Shop scene. Gold purchases look up the product, check that gold is enough and, for guns,
 * that the gun can still be upgraded, then deduct the total and dispatch a buy signal and an
 * analytics event. Cash purchases only pass the product's sku to the in-app purchase service. A
 * gold shortfall shows a confirm popup whose action reopens the shop with ShopProductType.Gold.
 */
using ApplicationCore.Singletons;
using Guns;
using PlayerData;
using GlobalData;
using UnityEngine;
using UnityEngine.Events;

public static class ShopHelper
{
    /// <summary>
    /// Static, so the value is still there after the scene load in OpenShop.
    /// </summary>
    static ShopProductType productType;

    public static ShopProductType ProductType { get { return productType; } }

    public static void OpenShop(ShopProductType type = ShopProductType.Pack)
    {
        productType = type;
        SceneTools.LoadScene("Shop");
    }

    public static void BuyProductByGold(int id, int multiplyQuantity = 1)
    {
        ShopProductData product = SingletonMonoBehaviour<ShopDataHandler>.Instance.Config.GetProduct(id);
        if (product == null)
            return;

        // Example: a goldPrice of 50 with multiplyQuantity 3 costs 150.
        int totalPrice = product.goldPrice * multiplyQuantity;
        // && short-circuits, so the gun check and its error popup run only when the gold is
        // enough.
        bool cs = CheckGold(totalPrice) && CheckCanBuyGun(product);
        if (cs)
        {
            GoldHelper.ConsumeGold(totalPrice);
            ClaimProduct(product, multiplyQuantity);
        }
    }

    public static void BuyProductByCash(int id)
    {
        ShopProductData product = SingletonMonoBehaviour<ShopDataHandler>.Instance.Config.GetProduct(id);
        if (product == null)
            return;

        InAppPurchaseMain.Instance.BuyItemInApp(product.sku);
    }

    static void ClaimProduct(ShopProductData productData, int multiplyQuantity)
    {
        switch (productData.type)
        {
            case ShopProductType.Gun:
                SignalManager.Instance.buyGunSignal.Dispatch(productData.productID);
                AnalyticsClient.Instance.setAnalyticValue("Shop_Gold", "Gun", "" + productData.productID);
                break;
            case ShopProductType.Item:
                // The item quantity is scaled by multiplyQuantity, while a gun dispatches just its
                // id.
                SignalManager.Instance.buyItemSignal.Dispatch((ItemType)productData.productID, productData.quantity * multiplyQuantity);
                AnalyticsClient.Instance.setAnalyticValue("Shop_Gold", "Item_" + productData.productID, productData.quantity * multiplyQuantity);
                break;
        }
    }

    static bool CheckGold(int price)
    {
        if (!GoldHelper.IsEnoughGold(price))
        {
            UnityEvent callback = new UnityEvent();
            callback.AddListener(GoToBuyGold);

            SignalManager.Instance.showConfirmPopupSignal.Dispatch(new ConfirmPopupParameter(LanguageManager.GetText("not_enough_gold"), callback));
            return false;
        }
        return true;
    }

    public static bool CheckCanBuyGun(ShopProductData productData)
    {
        if (productData.type != ShopProductType.Gun)
            return true;

        GunCollectedData collectedData = GunInventoryTools.GetGun(productData.productID);
        // Refuses a gun missing from the inventory as well as a fully upgraded one, and both show
        // the same error.
        if (collectedData == null || collectedData.IsFullyUpgraded())
        {
            SignalManager.Instance.showErrorPopupSignal.Dispatch(
                new ErrorPopupParameter("This gun is already at max level!"));
            return false;
        }
        return true;
    }

    static void GoToBuyGold()
    {
        OpenShop(ShopProductType.Gold);
    }
}
