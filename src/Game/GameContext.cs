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
        signals.showReceiveRewardPopupSignal.AddListener(ShowReceiveRewardPopup);
    }

    private static void ShowReceiveRewardPopup(ReceiveRewardParameters parameters)
    {
        GameObject popup = Instantiate(Resources.Load<GameObject>(RECEIVE_REWARD_POPUP));
        popup.GetComponent<ReceiveRewardPopup>().Show(parameters);
    }
}
