using GlobalData;
using PlayerData;
using SpecialOffer;
using strange.extensions.injector.impl;
using strange.extensions.mediation.impl;
using UnityEngine;

/// <summary>
/// The game's strange context, kept across scenes beside the SignalManager: it maps each view to its mediator,
/// binds each signal type to the SignalManager's instance for injection, and binds the commands of the signals.
/// </summary>
public class GameContext : MonoBehaviour
{
    private const string RECEIVE_REWARD_POPUP = "UiGame/Popups/ReceiveRewardPopup";
    private const string OPEN_BOX_POPUP = "UiGame/Popups/OpenBoxPopup";
    private const string CONFIRM_POPUP = "UiGame/Popups/ConfirmPopup";
    private const string ERROR_POPUP = "UiGame/Popups/ErrorPopup";

    private SignalManager signals;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        signals = GetComponent<SignalManager>();
        MapViews();
        BindSignals();
        BindCommands();
    }

    private static void MapViews()
    {
        MediationBinder.Bind<GunInventoryView, GunInventoryMediator>();
        MediationBinder.Bind<InventoryGunButtonView, InventoryGunButtonMediator>();
        MediationBinder.Bind<CharacterPopup, CharacterPopupMediator>();
        MediationBinder.Bind<ShopMultipleBuyPanel, ShopMultipleBuyPanelMediator>();
        MediationBinder.Bind<SpecialOfferPopup, SpecialOfferPopupMediator>();
        MediationBinder.Bind<SubcriptionButton, SubcriptionButtonMediator>();
        MediationBinder.Bind<SubcriptionPopup, SubcriptionPopupMediator>();
        MediationBinder.Bind<RechargeBonusPopup, RechargeBonusPopupMediator>();
        MediationBinder.Bind<RechargeEventButton, RechargeEventButtonMediator>();
    }

    private void BindSignals()
    {
        InjectionBinder.Bind(signals.showShopMultipleBuyPanelSignal);
        InjectionBinder.Bind(signals.onOpenExplorePlanetPanelSignal);
        InjectionBinder.Bind(signals.onInventorySelectGunSignal);
        InjectionBinder.Bind(signals.refreshSubcriptionPopupSignal);
        InjectionBinder.Bind(signals.refreshRechargeEventPopupSignal);
        InjectionBinder.Bind(signals.gunInventoryRefreshSignal);
        InjectionBinder.Bind(signals.onInventoryEquipGunSignal);
        InjectionBinder.Bind(signals.onInventoryEquipItemSignal);
        InjectionBinder.Bind(signals.showBuySpecialOfferPackSuccessSignal);
    }

    private void BindCommands()
    {
        signals.showReceiveRewardPopupSignal.AddListener(p => Spawn<ReceiveRewardPopup>(RECEIVE_REWARD_POPUP).Show(p));
        signals.showOpenBoxPopupSignal.AddListener(p => Spawn<OpenBoxPopup>(OPEN_BOX_POPUP).Show(p));
        signals.showConfirmPopupSignal.AddListener(p => Spawn<ConfirmPopup>(CONFIRM_POPUP).Show(p));
        signals.showErrorPopupSignal.AddListener(p => Spawn<ErrorPopup>(ERROR_POPUP).Show(p));
        signals.buyGunSignal.AddListener(BuyGun);
        signals.buyItemSignal.AddListener(BuyItem);
        signals.openBoxSignal.AddListener(OpenBox);
        signals.showLootPointPopupSignal.AddListener(ShowLootPoints);
        signals.buySpecialOfferPackSignal.AddListener(BuySpecialOfferPack);
        signals.equipItemSignal.AddListener(EquipItem);
        signals.createDefaultItemsSignal.AddListener(CreateDefaultItems);
    }

    private static T Spawn<T>(string prefabPath) where T : Component
    {
        return Instantiate(Resources.Load<GameObject>(prefabPath)).GetComponent<T>();
    }

    /// <summary>A gun bought: added when not owned, upgraded when owned; the open-box popup shows it.</summary>
    private void BuyGun(int gunId)
    {
        signals.showOpenBoxPopupSignal.Dispatch(new ShowOpenBoxParameters(new[] { LootBoxTools.GrantGun(gunId) }));
        signals.gunInventoryRefreshSignal.Dispatch();
    }

    /// <summary>Loot boxes to open (by box id): the guns they give are granted, then shown one after another.</summary>
    private void OpenBox(OpenBoxParameter param)
    {
        signals.showOpenBoxPopupSignal.Dispatch(new ShowOpenBoxParameters(LootBoxTools.OpenBoxes(param.boxIds), param.callback));
    }

    /// <summary>The mastery point bar was tapped: a popup tells the points and what the next loot box takes.</summary>
    private void ShowLootPoints()
    {
        Progress progress = PlayerDataHandler.Instance.Data.PlayerProgress;
        int threshold = LootBoxDataHandler.Instance.Config.GetLpThreshold(progress.CurrentBox);
        signals.showErrorPopupSignal.Dispatch(new ErrorPopupParameter(string.Format(LanguageManager.GetText("loot_point_info"), progress.MasteryPoint, threshold)));
    }

    /// <summary>A special offer pack is bought through the store; a paid one is delivered by its sku (InAppPurchaseMain).</summary>
    private static void BuySpecialOfferPack(int packId)
    {
        InAppPurchaseMain.Instance.BuyItemInApp(SpecialOfferController.Instance.GetPackById(packId).sku);
    }

    private void EquipItem(ItemType type, ItemSlot slot)
    {
        PlayerDataHandler.Instance.Data.ItemInventory.EquipItem(type, slot);
        PlayerDataHandler.Instance.SaveData();
        signals.onInventoryEquipItemSignal.Dispatch();
    }

    /// <summary>The tutorial is won: the player gets the default items (the attack booster and heal, equipped).</summary>
    private static void CreateDefaultItems()
    {
        PlayerDataHandler.Instance.Data.ItemInventory.CreateDefaultItems();
        PlayerDataHandler.Instance.SaveData();
    }

    private static void BuyItem(ItemType type, int quantity)
    {
        if (type == ItemType.Gold)
        {
            GoldHelper.AddGold(quantity);
            return;
        }
        PlayerDataHandler.Instance.Data.ItemInventory.AddItem(type, quantity);
        PlayerDataHandler.Instance.SaveData();
    }
}
