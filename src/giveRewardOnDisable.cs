using UnityEngine;

/// <summary>
/// A reward card: when it is closed (disabled), its reward goes into GamePrefs and is saved. The
/// amounts are cleared once paid, so a card pays only once.
/// </summary>
public class giveRewardOnDisable : MonoBehaviour {
	public int goldQ;
	public int moneyQ;
	public int inventoryOrder;
	public int inventoryQuant;
	public int weaponOrder;

	void OnDisable () {
		GamePrefs.gold += goldQ;
		GamePrefs.money += moneyQ;
		GamePrefs.InventoryList[inventoryOrder] += inventoryQuant;
		if(weaponOrder > 0) GamePrefs.OwnedWeapons[weaponOrder] = true;
		goldQ = 0; moneyQ = 0; inventoryQuant = 0; weaponOrder = 0;
		GamePrefs.savePrefs();
	}
}
