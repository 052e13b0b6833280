using strange.extensions.signal.impl;

/// <summary>
/// The game's signals, one instance each, reached from anywhere; the game's context injects the same instances
/// into the mediators and binds the commands that listen to them.
/// </summary>
public class SignalManager
{
    private static SignalManager instance;

    public static SignalManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new SignalManager();
            }
            return instance;
        }
    }

    public Signal createDefaultItemsSignal = new Signal();
    public Signal showLootPointPopupSignal = new Signal();
    public Signal<ShowOpenBoxParameters> showOpenBoxPopupSignal = new Signal<ShowOpenBoxParameters>();
    public Signal<ReceiveRewardParameters> showReceiveRewardPopupSignal = new Signal<ReceiveRewardParameters>();
    public Signal<OpenBoxParameter> openBoxSignal = new Signal<OpenBoxParameter>();
    public Signal<int> buyGunSignal = new Signal<int>();
    public Signal<ItemType, int> buyItemSignal = new Signal<ItemType, int>();
    public Signal<int> buySpecialOfferPackSignal = new Signal<int>();
    public Signal<ItemType, ItemSlot> equipItemSignal = new Signal<ItemType, ItemSlot>();
    public Signal<ConfirmPopupParameter> showConfirmPopupSignal = new Signal<ConfirmPopupParameter>();
    public Signal<ErrorPopupParameter> showErrorPopupSignal = new Signal<ErrorPopupParameter>();
    public Signals.ShowShopMultipleBuyPanelSignal showShopMultipleBuyPanelSignal = new Signals.ShowShopMultipleBuyPanelSignal();
    public Signals.OnOpenExplorePlanetPanelSignal onOpenExplorePlanetPanelSignal = new Signals.OnOpenExplorePlanetPanelSignal();
    public Signals.OnInventorySelectGunSignal onInventorySelectGunSignal = new Signals.OnInventorySelectGunSignal();
    public Signals.RefreshSubcriptionPopupSignal refreshSubcriptionPopupSignal = new Signals.RefreshSubcriptionPopupSignal();
    public Signals.RefreshRechargeEventPopupSignal refreshRechargeEventPopupSignal = new Signals.RefreshRechargeEventPopupSignal();
}
