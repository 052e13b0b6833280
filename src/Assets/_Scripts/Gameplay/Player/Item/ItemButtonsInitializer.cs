/*
 * Builds the item buttons from the player's equipped items. Each equipped item gets a fresh
 * instance of its prefab in the slot with the same index, holding the equipped quantity, and slots
 * past the last item are switched off. It also places a hidden Revive item instance at the
 * AttackTarget's position.
 */
using UnityEngine;
using ApplicationCore.Singletons;


public class ItemButtonsInitializer : MonoBehaviour {

	public Transform[] itemButtonSlots;

	//---------------------------------------------------------------------------------


	void Start () {
		InitItemButtons();
	}
	


	public void InitItemButtons () {
		ItemCollectedData[] playerItems = SingletonMonoBehaviour<PlayerData.PlayerDataHandler>.Instance.Data.ItemInventory.GetEquippedItems();

		int itemSlotId = 0;
		for (int i = 0; i < playerItems.Length; i++) {
			CreateItemButtonInSlot(playerItems[i].Type, playerItems[i].Quantity, itemSlotId);
			// Slots follow the order of the equipped-items array, so the item at index 0 always
			// lands in slot 0.
			itemSlotId++;
		}

		// Starts right after the last filled slot, so only slots with no equipped item are
		// deactivated.
		for (int i = itemSlotId; i < itemButtonSlots.Length; i++) {
			if (i >= playerItems.Length) {
				itemButtonSlots[i].gameObject.SetActive(false);
			}
		}

		GameObject itemPrefab = ItemPrefabsManager.GetPrefab(ItemType.Revive);
		AttackTarget attackTarget = FindObjectOfType<AttackTarget>();
		// Placed at the AttackTarget's position; its sprite and mesh renderer are turned off, so
		// it is in the scene but not drawn.
		GameObject itemInstance = Instantiate(itemPrefab, attackTarget.transform.position, Quaternion.identity);
		itemInstance.GetComponent<tk2dSprite>().enabled = false;
		itemInstance.GetComponent<MeshRenderer>().enabled = false;
	}

	//---------------------------------------------------------------------------------


	void CreateItemButtonInSlot (ItemType type, int quantity, int slot) {
		GameObject itemPrefab = ItemPrefabsManager.GetPrefab(type);
		
		// Items with no prefab leave the slot as it is, and the slot stays active.
		if (itemPrefab == null)
			return;

		// Removes an item left over from an earlier call, so calling InitItemButtons again
		// replaces buttons instead of stacking them.
		if (itemButtonSlots[slot].GetComponentInChildren<BaseItemBehavior>() != null) {
			Destroy(itemButtonSlots[slot].GetComponentInChildren<BaseItemBehavior>().gameObject);
		}

		GameObject itemInstance = Instantiate(itemPrefab);
		itemInstance.transform.SetParent(itemButtonSlots[slot]);
		// Quantity is assigned before RegisterUIComponents runs.
		itemInstance.GetComponent<BaseItemBehavior>().EquipedQuantity = quantity;
		// Set after parenting, so the offset is local to the slot and puts the item one unit
		// nearer on z.
		itemInstance.transform.localPosition = new Vector3(0, 0, -1);
		itemInstance.GetComponent<BaseItemBehavior>().RegisterUIComponents();
		
		// An item with zero quantity still gets a button, but the button is disabled.
		if (quantity == 0) {
			itemInstance.GetComponent<BaseItemBehavior>().DisableButton();
		}
	}
}
