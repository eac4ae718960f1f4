// Stand-in for the first-person character package's PlayerWeapons and WeaponBehavior (no physics: a shot hits the nearest enemy on the view line).
using UnityEngine;

public class PlayerWeapons : MonoBehaviour {
	public GameObject[] weaponOrder;
	public int firstWeapon;
	public int backupWeapon;
	public WeaponBehavior CurrentWeaponBehaviorComponent;
	public GameObject grenadePrefab;

	// The weapons equipped in the armory (GamePrefs) are the ones carried: the first is drawn (in a
	// weapon trial, the weapon under trial), the others stay put away. The main and the backup weapon
	// take the damage, fire rate and magazine the armory saved for them.
	void Start () {
		firstWeapon = GamePrefs._gameState == GamePrefs.GameState.TestWeapon ? GamePrefs.currentWeaponToTest : GamePrefs.currentWeapon1;
		backupWeapon = GamePrefs.currentWeapon2;
		for (int i = 0; i < weaponOrder.Length; i++) {
			weaponOrder[i].SetActive(i == firstWeapon);
		}
		CurrentWeaponBehaviorComponent = weaponOrder[firstWeapon].GetComponent<WeaponBehavior>();
		TakeSaved(weaponOrder[GamePrefs.currentWeapon1].GetComponent<WeaponBehavior>(), "");
		TakeSaved(weaponOrder[backupWeapon].GetComponent<WeaponBehavior>(), "Backup");
		Debug.Log(name + " draws " + weaponOrder[firstWeapon].name);
	}

	static void TakeSaved (WeaponBehavior weapon, string suffix) {
		if (PlayerPrefs.HasKey("_damage" + suffix)) weapon.damage = PlayerPrefs.GetFloat("_damage" + suffix);
		if (PlayerPrefs.HasKey("_firerate" + suffix)) weapon.fireRate = PlayerPrefs.GetFloat("_firerate" + suffix);
		if (PlayerPrefs.HasKey("_ammoSlot" + suffix)) weapon.bulletsPerClip = PlayerPrefs.GetInt("_ammoSlot" + suffix);
	}

	// Throws the grenade prefab forward from the view at 10 units a second.
	public void DropSomething () {
		Transform view = Camera.main.transform;
		GameObject grenade = Instantiate(grenadePrefab, view.position + view.forward, view.rotation);
		grenade.GetComponent<Rigidbody>().velocity = view.forward * 10f;
	}
}

public class WeaponBehavior : MonoBehaviour {
	public int weaponNumber;
	public bool haveWeapon;
	public float damage = 20f;
	public float fireRate = 0.1f;
	public int bulletsPerClip = 30;
	public float reloadTime = 1.5f;
	public float range = 100f;
	InputControl input;
	float nextShot;

	void Start () {
		input = FindObjectOfType<InputControl>();
	}

	// While fire is held, one shot every fireRate seconds (a weapon with no player in the scene does not fire).
	void Update () {
		if (input == null || !input.fireHold || Time.time < nextShot) return;
		nextShot = Time.time + fireRate;
		currentMissionValues.bulletsFiredLastMission++;
		GamePrefs.firedBullets++;
		// With special ammo on, each shot uses a round of it (inventory item 7); at none left it goes off.
		if (GamePrefs._UseSpecialAmmo && --GamePrefs.InventoryList[7] < 1) GamePrefs._UseSpecialAmmo = false;
		Transform view = Camera.main.transform;
		Vector3 from = view.position, dir = view.forward, hitPoint = Vector3.zero;
		float nearest = range;
		CharacterDamage target = null;
		float flat = dir.x * dir.x + dir.z * dir.z;
		// Each living enemy is an upright body 2 tall and 0.5 in radius standing on its position: the
		// view line hits it where it passes closest to the body's axis.
		foreach (CharacterDamage enemy in FindObjectsOfType<CharacterDamage>()) {
			Vector3 feet = enemy.transform.position;
			if (enemy.hitPoints <= 0 || flat < 0.0001f) continue;
			float along = ((feet.x - from.x) * dir.x + (feet.z - from.z) * dir.z) / flat;
			Vector3 p = from + dir * along;
			float dx = p.x - feet.x, dz = p.z - feet.z, up = p.y - feet.y;
			if (along <= 0 || along > nearest || dx * dx + dz * dz > 0.25f || up < 0 || up > 2f) continue;
			nearest = along;
			target = enemy;
			hitPoint = p;
		}
		if (target == null) return;
		currentMissionValues.bulletsHitLastMission++;
		target.ApplyDamage(damage, hitPoint, from, view, true, false);
	}
}
