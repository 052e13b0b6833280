using Guns;
using PlayerData;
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
        bool owned = GunInventoryTools.GetGun(gunId).CollectId >= 0;
        if (owned)
        {
            GunInventoryTools.UpgradeGun(gunId);
        }
        else
        {
            GunInventoryTools.AddGun(gunId);
        }
        LootBoxReward reward = new LootBoxReward(gunId, owned ? GunUpgradeType.Upgrade : GunUpgradeType.None);
        signals.showOpenBoxPopupSignal.Dispatch(new ShowOpenBoxParameters(new[] { reward }));
        signals.gunInventoryRefreshSignal.Dispatch();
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
        PlayerDataHandler.Instance.Data.ItemInventory.AddItem(type, quantity);
        PlayerDataHandler.Instance.SaveData();
    }
}
