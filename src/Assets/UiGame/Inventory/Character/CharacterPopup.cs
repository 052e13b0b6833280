/*
 * Character panel that toggles between a character selector and an item list filtered by the
 * chosen equipment slot. The chosen slot is held in a static field and read through CurrentSlot;
 * None means no slot is chosen and the selector is shown. Each slot view gets one shared event in
 * Awake and reports clicks back through it.
 */
using UnityEngine;
using UnityEngine.Events;

public class CharacterPopup : strange.extensions.mediation.impl.View
{
    [SerializeField] private GameObject characterSelector;
    [SerializeField] public ItemInventoryView itemInventory;
    [SerializeField] private tk2dUIItem btnChange;
    [SerializeField] private ItemSlotView[] itemSlots;

    private static ItemSlot currentItemSlot;

    public static ItemSlot CurrentSlot => currentItemSlot;

    protected override void Awake()
    {
        base.Awake();

        btnChange.OnClick += OnClickChange;
        
        InitItemSlots();
    }

    private void InitItemSlots()
    {
        // The static slot outlives any single popup, so it is reset here before the slot views are
        // wired.
        currentItemSlot = ItemSlot.None;
        var eventHandler = new SelectItemSlotEvent();
        eventHandler.AddListener(OnClickItemSlot); 

        for (int i = 0; i < itemSlots.Length; i++)
        {
            itemSlots[i].Init(eventHandler);
        }
    }

    public void OnClickItemSlot(ItemSlot slot)
    {
        currentItemSlot = slot;

        characterSelector.SetActive(false);
        itemInventory.Show(slot);
        
        RefreshItems();
    }

    private void OnClickChange()
    {
        currentItemSlot = ItemSlot.None;

        characterSelector.SetActive(true);
        itemInventory.Hide();
        
        RefreshItems();
    }

    private void RefreshItems()
    {
        for (int i = 0; i < itemSlots.Length; i++)
        {
            // Every slot view is redrawn, and the highlight goes only to the one whose slot equals
            // the current slot.
            itemSlots[i].Select(currentItemSlot == itemSlots[i].slot);
            itemSlots[i].UpdateDisplayItem();
        }
    }

    public void Show()
    {
        gameObject.SetActive(true);
        RefreshItems();
    }

    /// <summary>
    /// Runs on the equip-item signal: it redraws the slots, then reopens the item list for the same
    /// slot.
    /// </summary>
    public void OnEquipItem()
    {
        RefreshItems();
        itemInventory.Show(currentItemSlot);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}

public class SelectItemSlotEvent : UnityEvent<ItemSlot>
{
    
}
