using UnityEngine;

/// <summary>
/// Slot picker: an item's equip button hands the item over, and the slot buttons put it in the
/// chosen slot.
/// </summary>
public class slotpanel : MonoBehaviour {
	GameObject itemToEquip;

	public void slotEquipF(int slot, GameObject item){
		itemToEquip = item;
	}

	// Slot button handler (1, 2 or 3).
	public void chooseSlot(int slot){
		inventorySetup item = itemToEquip.GetComponent<inventorySetup>();
		item._slotToUse(slot);
		item.SlotEquip(slot);
		gameObject.SetActive(false);
	}
}
