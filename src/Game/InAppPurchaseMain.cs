/*
 * Awake publishes the component as the static Instance and keeps it across scene loads. Start
 * registers every sellable sku with Store before any purchase is made. BuyItemInApp hands
 * OnPurchaseResult to the store as its callback. A failed payment only opens the fail popup. A
 * paid one is delivered first, then its store price is added to the recharge event, the data is
 * saved once, the recharge popup is refreshed and the complete popup opens.
 */
using System;
using ApplicationCore.Singletons;
using GlobalData;
using Guns;
using PlayerData;
using SpecialOffer;
using UnityEngine;

/// <summary>
/// The game's in-app purchases over the store: it registers what it sells with the store, shows the store's
/// prices, and asks the store to buy. A purchase the store answers as paid is delivered by its sku (shop
/// products, subscription boards, special offer packs, guns and gun upgrades), counted for the recharge bonus
/// and saved; the shop's result popups are told either way.
/// </summary>
public class InAppPurchaseMain : MonoBehaviour
{
    /// <summary>
    /// Deliver checks this sku before any other lookup, so it always triggers a revive, even if a
    /// shop product used the same sku.
    /// </summary>
    public const string REVIVE_SKU = "buy_revive_ingame";
    private const float REVIVE_PRICE = 0.99f;

    /// <summary>
    /// Set on each Awake, so a later copy of this component replaces the earlier one.
    /// </summary>
    public static InAppPurchaseMain Instance;

    public Action a_OpenConnectFailPopUp;
    /// <summary>
    /// These receive the localized product name, or the raw sku when no shop product has it; while
    /// a delegate is null, that outcome shows no popup.
    /// </summary>
    public Action<string> d_OpenBuyFailPopUp;
    public Action<string> d_OpenBuyCompletePopUp;

    private void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Runs in Start, so the shop, event and special offer handlers must already hold their data.
    /// Shop products with an empty sku are skipped, and boards priced at 0 or less are not
    /// registered.
    /// </summary>
    private void Start()
    {
        foreach (ShopProductData product in SingletonMonoBehaviour<ShopDataHandler>.Instance.Config.shopConfig)
        {
            if (!string.IsNullOrEmpty(product.sku))
            {
                Store.AddProduct(product.sku, product.realPrice);
            }
        }
        foreach (SignboardData board in SingletonMonoBehaviour<EventDataHandler>.Instance.Subcription.boards)
        {
            if (board.price > 0f)
            {
                Store.AddProduct(board.sku, board.price);
            }
        }
        foreach (SpecialOfferPack pack in SpecialOfferController.Instance.GetAllPacks())
        {
            Store.AddProduct(pack.sku, pack.price);
        }
        Store.AddProduct(REVIVE_SKU, REVIVE_PRICE);
    }

    public string GetPriceStr(string sku)
    {
        return Store.GetPriceString(sku);
    }

    public void BuyItemInApp(string sku)
    {
        Store.Purchase(sku, OnPurchaseResult);
    }

    /// <summary>
    /// The recharge amount and the board unlock are written to the data before the single SaveData
    /// call, so that call stores both.
    /// </summary>
    private void OnPurchaseResult(string sku, bool paid)
    {
        if (!paid)
        {
            if (d_OpenBuyFailPopUp != null)
            {
                d_OpenBuyFailPopUp(GetProductName(sku));
            }
            return;
        }

        Deliver(sku);
        PlayerDataHandler handler = SingletonMonoBehaviour<PlayerDataHandler>.Instance;
        // The amount counted is the store's price for the sku, not the realPrice from the shop
        // config.
        handler.Data.EventProgress.RechargeEvent.UpdateRechargeAmount(Store.GetPrice(sku));
        handler.SaveData();
        SignalManager.Instance.refreshRechargeEventPopupSignal.Dispatch();
        if (d_OpenBuyCompletePopUp != null)
        {
            d_OpenBuyCompletePopUp(GetProductName(sku));
        }
    }

    /// <summary>
    /// All three lookups run first. The first match then wins, in this order: revive, shop product,
    /// subscription board, special offer pack, gun product id, upgrade product id. A paid sku that
    /// matches none of them gives nothing, yet it is still counted toward the recharge event.
    /// </summary>
    private static void Deliver(string sku)
    {
        ShopProductData product = SingletonMonoBehaviour<ShopDataHandler>.Instance.Config.GetProductBySku(sku);
        SignboardData board = SingletonMonoBehaviour<EventDataHandler>.Instance.Subcription.GetBoardBySku(sku);
        SpecialOfferPack pack = SpecialOfferController.Instance.GetPackByProductId(sku);
        if (sku == REVIVE_SKU)
        {
            GameController.Instance.Revive();
        }
        else if (product != null)
        {
            // Gun products go through buyGunSignal; any other product is collected as a single
            // BoxElement with the product's id and quantity.
            if (product.type == ShopProductType.Gun)
            {
                SignalManager.Instance.buyGunSignal.Dispatch(product.productID);
            }
            else
            {
                RewardTools.CollectReward(new BoxElement { id = product.productID, quantity = product.quantity });
            }
        }
        else if (board != null)
        {
            SingletonMonoBehaviour<PlayerDataHandler>.Instance.Data.EventProgress.Subcription.UnlockBoard(board.id);
            SignalManager.Instance.refreshSubcriptionPopupSignal.Dispatch();
        }
        else if (pack != null)
        {
            DeliverSpecialOffer(pack);
        }
        else if (GunHelper.IsGunProductId(sku))
        {
            GunInventoryTools.AddGun(GunHelper.GetGunIdFromProductId(sku));
        }
        else if (GunHelper.IsUpgradeProductId(sku))
        {
            GunCollectedData gun = GunInventoryTools.GetGun(GunInventoryTools.SelectedGun);
            // The upgrade applies only to the currently selected gun, and only if it is owned
            // (CollectId of 0 or more) and its tier equals the tier coded in the sku. Otherwise
            // nothing changes.
            if (gun.CollectId >= 0 && gun.Tier == GunHelper.GetUpgradeTierFromProductId(sku))
            {
                GunInventoryTools.UpgradeGun(gun.GunId);
            }
        }
    }

    /// <summary>A special offer pack: claimed, its items given, its boxes opened; the offer popup shows what it gave.</summary>
    private static void DeliverSpecialOffer(SpecialOfferPack pack)
    {
        // The pack is claimed first, each item is sent through buyItemSignal, and then its boxes
        // are opened. The success signal carries the rewards those boxes gave.
        SpecialOfferController.Instance.ClaimPack(pack.id);
        foreach (ItemOffer item in pack.items)
        {
            SignalManager.Instance.buyItemSignal.Dispatch(item.type, item.quantity);
        }
        LootBoxReward[] rewards = LootBoxTools.OpenBoxes(pack.boxIds);
        SignalManager.Instance.showBuySpecialOfferPackSuccessSignal.Dispatch(new Signals.ShowBuySpecialOfferPackSuccessParameters(pack.id, rewards));
    }

    /// <summary>
    /// Boards, packs and the revive sku are not shop products, so their popups show the sku itself.
    /// </summary>
    private static string GetProductName(string sku)
    {
        ShopProductData product = SingletonMonoBehaviour<ShopDataHandler>.Instance.Config.GetProductBySku(sku);
        return product == null ? sku : LanguageManager.GetText(product.name);
    }
}
