/*
 * Holds one field per game signal, each created along with the component, and gives static access
 * to the scene's SignalManager. Instance searches the loaded objects with FindObjectOfType on
 * first use and caches the result; when none exists it returns null and searches again on the next
 * call. A dispatch through Instance reaches the listeners added to that same field object.
 */
using strange.extensions.signal.impl;
using UnityEngine;

/// <summary>
/// The game's signals, one instance each, reached from anywhere; it sits on the game's context object, which
/// injects the same instances into the mediators and binds the commands that listen to them.
/// </summary>
public class SignalManager : MonoBehaviour
{
    private static SignalManager instance;

    public static SignalManager Instance
    {
        get
        {
            // Unity's overloaded null check also treats a destroyed SignalManager as missing, so a
            // new search runs.
            if (instance == null)
            {
                instance = FindObjectOfType<SignalManager>();
            }
            return instance;
        }
    }

    public Signal createDefaultItemsSignal = new Signal();
    public Signal showLootPointPopupSignal = new Signal();
    /// <summary>
    /// Signals with type parameters hand those values to each listener on Dispatch; the plain
    /// Signal fields above carry none.
    /// </summary>
    public Signal<ShowOpenBoxParameters> showOpenBoxPopupSignal = new Signal<ShowOpenBoxParameters>();
    public Signal<ReceiveRewardParameters> showReceiveRewardPopupSignal = new Signal<ReceiveRewardParameters>();
    public Signal<OpenBoxParameter> openBoxSignal = new Signal<OpenBoxParameter>();
    public Signal<int> buyGunSignal = new Signal<int>();
    public Signal<ItemType, int> buyItemSignal = new Signal<ItemType, int>();
    public Signal<int> buySpecialOfferPackSignal = new Signal<int>();
    public Signal<ItemType, ItemSlot> equipItemSignal = new Signal<ItemType, ItemSlot>();
    public Signal<ConfirmPopupParameter> showConfirmPopupSignal = new Signal<ConfirmPopupParameter>();
    public Signal<ErrorPopupParameter> showErrorPopupSignal = new Signal<ErrorPopupParameter>();
    /// <summary>
    /// These fields use named signal classes from the Signals namespace in place of generic Signal
    /// types.
    /// </summary>
    public Signals.ShowShopMultipleBuyPanelSignal showShopMultipleBuyPanelSignal = new Signals.ShowShopMultipleBuyPanelSignal();
    public Signals.OnOpenExplorePlanetPanelSignal onOpenExplorePlanetPanelSignal = new Signals.OnOpenExplorePlanetPanelSignal();
    public Signals.OnInventorySelectGunSignal onInventorySelectGunSignal = new Signals.OnInventorySelectGunSignal();
    public Signals.RefreshSubcriptionPopupSignal refreshSubcriptionPopupSignal = new Signals.RefreshSubcriptionPopupSignal();
    public Signals.RefreshRechargeEventPopupSignal refreshRechargeEventPopupSignal = new Signals.RefreshRechargeEventPopupSignal();
    public Signals.GunInventoryRefreshSignal gunInventoryRefreshSignal = new Signals.GunInventoryRefreshSignal();
    public Signals.OnInventoryEquipGunSignal onInventoryEquipGunSignal = new Signals.OnInventoryEquipGunSignal();
    public Signals.OnInventoryEquipItemSignal onInventoryEquipItemSignal = new Signals.OnInventoryEquipItemSignal();
    public Signals.ShowBuySpecialOfferPackSuccessSignal showBuySpecialOfferPackSuccessSignal = new Signals.ShowBuySpecialOfferPackSuccessSignal();
}
