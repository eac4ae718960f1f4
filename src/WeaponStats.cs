using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The armory's stats panel for the weapon being viewed; its upgrade buttons go to that weapon.
/// </summary>
public class WeaponStats : MonoBehaviour {
	public Text damageText;
	public Text fireRateText;
	public Text magazineText;
	public Text militaryText;
	public Text precisionText;
	// Shown only for a weapon the player owns.
	public GameObject upgradeButtons;
	GameObject weapon;

	// damage is the tech level, shown against the weapon's upgrade cap.
	public void setupStats(float damage, float fireRate, float magazine, float military, float precision, GameObject weaponObj, bool bought, int maxUpgrades){
		weapon = weaponObj;
		damageText.text = damage + "/" + maxUpgrades;
		fireRateText.text = fireRate.ToString();
		magazineText.text = magazine.ToString();
		militaryText.text = military.ToString();
		precisionText.text = precision.ToString();
		upgradeButtons.SetActive(bought);
	}

	// Upgrade button handler: 1 tech level, 2 speed, 3 magazine, 4 military grade, 5 precision.
	public void upgrade(int n){
		weapon.GetComponent<weaponSetup>()._Upgrade(n);
	}
}
