/*
 * Drives one weapon's shop panel. When the panel is enabled it works out whether the weapon is
 * owned, shows either the buy or the equip button, and pushes its stats to a WeaponStats panel.
 * Buying and upgrading take two calls: the first opens a confirmation panel and stores the price
 * or the choice, and the second checks the static GamePrefs balance, deducts it and persists.
 * Equipping writes the weapon's values into PlayerPrefs under primary or backup keys, and
 * OnDestroy writes them again and checks achievements. State is shared through static GamePrefs
 * fields, PlayerPrefs and the static BackupWeapon flag.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class weaponSetup : MonoBehaviour {
	public GameObject BuyConfirmation;

	//Backupweapon boolean
	public static bool BackupWeapon = false;

	//Name of weapon to be displayed
	public string WeaponName;
	//Bool for enabling Equip weapon
	public bool weaponBought;

	//List ofweapon numbers 
	public int weaponNumber;

	//Is this weapon buyable Only by gold ?
	public bool thisIsGold;

	/// <summary>
	/// Copied into GamePrefs.handgun1 or handgun2 in OnDestroy when this weapon fills the primary
	/// or the backup slot.
	/// </summary>
	public bool handgun;

	//------Buy weapon in shop
	//Gold value 
	public int _Gold;
	//Money value
	public int _Money;

	//---------Title displayed in shop
	public Text Tittle;

	//-------------Buy or Equip buttons
	public GameObject BuyPanelButton;
	public GameObject EquipPanelButton;

	public GameObject StatsPanel;

	//------Improvements
	//Upgrade particle
	public GameObject ParticleUpgrade;
	//Enables if not enough currency to buy under gold
	public GameObject buyGold;

	//Confirm before buy
	//Confirm Upgrade panel
	public GameObject UpgradeConfirm;
	string x;

	public Button upgradeDamage;

	/// <summary>
	/// Cap for the tech level upgrade: once GamePrefs.techLevel reaches it, upgradeCount1 is
	/// clamped to it and the upgradeDamage button is made non-interactable.
	/// </summary>
	public int MaxUpgrades;
	//Calculated variables !!!!
	public float c1step;
	/// <summary>
	/// Each table is indexed directly by its upgrade count in SendStats, _EquipWeapon and
	/// OnDestroy, so it must have more entries than the highest count stored for this weapon.
	/// </summary>
	public float[]c2step;
	public int[] c3step;
	public float[] c4step;
	public float[] c5step;

	GameObject BarParent;
	//Upgrade tracker
	public int upgradeCount1;
	/// <summary>
	/// upgradeCount1 follows the shared GamePrefs.techLevel clamped to MaxUpgrades, so every weapon
	/// shows the same value; counts 2 to 5 are per weapon and loaded from GamePrefs in Awake.
	/// </summary>
	public int upgradeCount2;
	public int upgradeCount3;
	public int upgradeCount4;
	public int upgradeCount5;

	//Tracks upgrade price
	public int upgradePrice;

	/// <summary>
	/// Warning object blinked by Underpow while upgradeCount1 is below 3 from mission 2 on.
	/// </summary>
	public GameObject underPwrd;
	/// <summary>
	/// Stat targeted by the pending upgrade (1 tech level, 2 speed, 3 magazine, 4 military grade, 5
	/// precision); set by _Upgrade and read by UpgradeNow after payment.
	/// </summary>
	private int currentUpgradeProcess;
	
	//No Money
	public GameObject moneyBuy;


	public GameObject goldUpgradeB;
	public GameObject moneyUpgradeB;

	public Text UpgradePriceMoney;
	public Text UpgradePriceGold;
	
	/// <summary>
	/// Prices chosen by _Upgrade for the pending upgrade; the pay methods charge these instead of
	/// their arguments.
	/// </summary>
	private int moneyUpgrade;
	private int goldUpgrade;

	/// <summary>
	/// Loads this weapon's saved upgrade counts by weaponNumber, so weaponNumber must be set and
	/// within the GamePrefs arrays before the object wakes; upgradeCount1 is overwritten again in
	/// OnEnable.
	/// </summary>
	void Awake(){

		x = "wpBought" + weaponNumber;

		upgradeCount1 = GamePrefs.WeaponUpgrades1[weaponNumber];
		upgradeCount2 = GamePrefs.WeaponUpgrades2[weaponNumber];
		upgradeCount3 = GamePrefs.WeaponUpgrades3[weaponNumber];
		upgradeCount4 = GamePrefs.WeaponUpgrades4[weaponNumber];
		upgradeCount5 = GamePrefs.WeaponUpgrades5[weaponNumber];
	}
	//When this panel is enabled
	void OnEnable(){
		//Weapon selection for weapon component
		GamePrefs.currentWeaponList = weaponNumber;
		//Setup for buy button
		BuyPanelButton.GetComponent<BuyArmoryPanel>().setupBuyButton (_Money , _Gold , 1 , 1 , gameObject);
		EquipPanelButton.GetComponent<BuyArmoryPanel>().equipWeaponButton (weaponNumber , gameObject);
		
		Tittle.text = WeaponName;

		// Ownership is the OR of several sources: the saved OwnedWeapons flag, the non-gold or
		// gold-only unlocks, and weapons 7 and 10 granted in the sniper mission and world4 states.
		// None of them can set it back to false.
		weaponBought = false;
		//Says if weapon is bought
		if(GamePrefs.OwnedWeapons [weaponNumber])
			weaponBought = true;

		//Says if non-gold weapons are unlocked
		if(GamePrefs.unlockedNonGold>=1&!thisIsGold)
			weaponBought = true;

		//Says if weapon is of gold type
		if(GamePrefs.unlockedGoldOnly>=1 & thisIsGold)
			weaponBought = true;

		if(GamePrefs._gameState == GamePrefs.GameState.SniperMission & weaponNumber==7)
			weaponBought =true;

		if(GamePrefs._gameState == GamePrefs.GameState.world4 & weaponNumber==10)
			weaponBought=true;
		//Setup for caluclated weapon settings
		GameSettings gamesettingscomponent = GameObject.Find ("_GamePrefs").GetComponent<GameSettings> ();
		// Base damage for this weapon; OnDestroy multiplies it by GameSettings.techmultiplier
		// raised to upgradeCount1.
		c1step = gamesettingscomponent.c1Stepcalc (weaponNumber,0);

		if (weaponBought) {
			EquipPanelButton.SetActive(true);
			BuyPanelButton.SetActive(false);

		} else {
			EquipPanelButton.SetActive(false);
			BuyPanelButton.SetActive(true);
		}

		//If weapon is given to the player we dont want him to mad and cant equip it we must "disable equip"
		
		if (GamePrefs.currentWeapon1 == weaponNumber) {

			// A weapon already in the primary slot cannot be equipped again, except during the
			// sniper mission, where it stays equippable and goes to the backup slot (see
			// _EquipWeapon).
			EquipPanelButton.SetActive (false);
			if(GamePrefs._gameState == GamePrefs.GameState.SniperMission){
				EquipPanelButton.SetActive (true);
			}

		}
		// Same rule for the backup slot, with no exception.
		if (GamePrefs.currentWeapon2 == weaponNumber) {
			
			EquipPanelButton.SetActive (false);
			
		}

		// Tech level is global, e.g. techLevel 5 with MaxUpgrades 4 gives upgradeCount1 4 and a
		// disabled upgrade button on every panel.
		if (GamePrefs.techLevel >= MaxUpgrades) {
			upgradeDamage.interactable=false;
			upgradeCount1=MaxUpgrades;
		}else{
			upgradeDamage.interactable=true;
			upgradeCount1=GamePrefs.techLevel;

		}

		// Runs after the slot checks so it overrides them: weapon 7 in the sniper mission counts
		// as owned but is never equippable from here.
		if(GamePrefs._gameState == GamePrefs.GameState.SniperMission & weaponNumber==7)
			EquipPanelButton.SetActive (false);
		SendStats();
	}




	
	/// <summary>
	/// Sends the raw tech level plus the table values for the other four counts to the WeaponStats
	/// panel, then restarts the warning; called on enable, after equipping and after each upgrade.
	/// </summary>
	void SendStats(){
		float a = upgradeCount1;
		float b = c2step[upgradeCount2]; float c = c3step[upgradeCount3]; float d = c4step[upgradeCount4];
		float e = c5step[upgradeCount5];
		
		StatsPanel.GetComponent<WeaponStats>().setupStats (a,b,c,d,e,gameObject,weaponBought,MaxUpgrades);
		
		// Started by name so Underpow can stop itself with the string form of StopCoroutine.
		StartCoroutine ("Underpow");
	}
	
	/// <summary>
	/// From mission 2 on, while upgradeCount1 is below 3, hides and shows underPwrd twice at 0.25 s
	/// steps, about one second in all, and ends with it visible; otherwise it leaves it hidden.
	/// </summary>
	IEnumerator Underpow(){
		underPwrd.SetActive (false); 
		float dmgZombie =GameSettings.ZombieHitpoints (200, 1);

		GameSettings weaponsetupinst = GameObject.Find ("_GamePrefs").GetComponent<GameSettings> ();
		float dmgWep = weaponsetupinst.c1Stepcalc (weaponNumber,0);
	
		if(GamePrefs.currentMission>1 &upgradeCount1<3){
			int i = 2; // Your repeat count              
			while (i > 0)
			{
				i--;
				underPwrd.SetActive (false); 
				yield return new WaitForSeconds(0.25f);
				underPwrd.SetActive (true); 
				yield return new WaitForSeconds(0.25f);
			}
		}else{
			underPwrd.SetActive (false);
			StopCoroutine( "Underpow");
		}
	}

	//----------------------------------BUY
	public void _BuyForGold(){
		// Only opens the confirmation dialog with type 1 and currency 1 (gold); no gold changes
		// here, the purchase itself is in _BuyForGoldConfirmed.
		BuyConfirmation.GetComponent<BuyConfirmation> ().typeOfBuy = 1;
		BuyConfirmation.GetComponent<BuyConfirmation> ().curency = 1;
		BuyConfirmation.GetComponent<BuyConfirmation> ().senderObject = gameObject;
		BuyConfirmation.GetComponent<BuyConfirmation> ().displayTxt = "Purchase "+WeaponName+" for "+ _Gold +" ";
		BuyConfirmation.SetActive (true);
	}

	/// <summary>
	/// Checks the balance, marks the weapon owned, saves the OwnedWeapons array, deducts the price,
	/// saves and equips at once; a shortfall only shows buyGold. An equal balance is enough, e.g.
	/// 50 gold buys a 50 gold weapon and leaves 0.
	/// </summary>
	public void _BuyForGoldConfirmed(){
		//Money >= weapon cost
		if (GamePrefs.gold >= _Gold) {
			weaponBought = true;
			GamePrefs.OwnedWeapons [weaponNumber] = true;
			//Save newly created bool array Component : GamePrefs
			PlayerPrefsX.SetBoolArray ("OwnedWeapons", GamePrefs.OwnedWeapons);
			//Substract amount of gold
			GamePrefs.gold = GamePrefs.gold - _Gold;
			Debug.Log (GamePrefs.gold);
			//Deactivate buy button
			BuyPanelButton.SetActive (false);
			//Activate equip button
			EquipPanelButton.SetActive (true);
			//Save 
			GamePrefs.savePrefs ();
			//ExecuteEquip,() 
			_EquipWeapon ();
			//Explosion
			StartCoroutine ("BuyEffect");
		} else {
			buyGold.SetActive(true);
		}
	}
	
	/// <summary>
	/// Same as _BuyForGold with currency 2; the price uses the "N" format, so 5000 reads as
	/// 5,000.00 in an English culture.
	/// </summary>
	public void _BuyForMoney(){
		BuyConfirmation.GetComponent<BuyConfirmation> ().typeOfBuy = 1;
		BuyConfirmation.GetComponent<BuyConfirmation> ().curency = 2;
		BuyConfirmation.GetComponent<BuyConfirmation> ().senderObject = gameObject;
		BuyConfirmation.GetComponent<BuyConfirmation> ().displayTxt = "Purchase "+WeaponName+" for "+ _Money.ToString("N") +" ";
		BuyConfirmation.SetActive (true);
	}
	
	/// <summary>
	/// Money version of _BuyForGoldConfirmed; a shortfall shows moneyBuy instead of buyGold.
	/// </summary>
	public void _BuyForMoneyConfirmed(){
		//Money >= weapon cost
		if (GamePrefs.money >= _Money) {
			weaponBought = true;
			GamePrefs.OwnedWeapons [weaponNumber] = true;
			//Save newly created bool array Component : GamePrefs
			PlayerPrefsX.SetBoolArray ("OwnedWeapons", GamePrefs.OwnedWeapons);
			//Substract amount of money
			GamePrefs.money = GamePrefs.money - _Money;
			//Deactivate buy button
			BuyPanelButton.SetActive (false);
			//Activate equip button
			EquipPanelButton.SetActive (true);
			//Save 
			GamePrefs.savePrefs ();
			//ExecuteEquip,() 
			_EquipWeapon ();
			//Explosion
			StartCoroutine ("BuyEffect");	
		} else {
			moneyBuy.SetActive(true);
		}
	}


	//----------------------- EQUIP
	public void _EquipWeapon(){
		//Deactivate Equip button
		EquipPanelButton.SetActive (false);

		// The slot depends on whether an active object named PrimaryBlink exists, since
		// GameObject.Find skips inactive objects: found means primary, absent means backup.
		if (GameObject.Find("PrimaryBlink")) {
			BackupWeapon=false;
		} else {
			BackupWeapon=true;
		}

		// In the sniper mission an equipped weapon goes to the backup slot regardless of
		// PrimaryBlink.
		if (GamePrefs._gameState == GamePrefs.GameState.SniperMission)
			BackupWeapon = true;



		if (!BackupWeapon) {
			GamePrefs.currentWeapon1 = weaponNumber;
		} else {
			GamePrefs.currentWeapon2 = weaponNumber;
		}

		// Primary values go to the plain keys, backup values to the keys ending in Backup. Damage
		// here is 100 × 1.5^upgradeCount1, e.g. count 2 gives 225; OnDestroy later rewrites the
		// damage key as c1step × techmultiplier^upgradeCount1 and adds fire rate, which is not
		// written here.
		if(!BackupWeapon){
			PlayerPrefs.SetInt ("damage",weaponNumber);
			float dmg = 100f * Mathf.Pow (1.5f,upgradeCount1);
			PlayerPrefs.SetFloat ("_damage", dmg);
			PlayerPrefs.SetInt ("_ammoSlot", c3step [upgradeCount3]);
			PlayerPrefs.SetFloat ("_military", c4step [upgradeCount4]);
			PlayerPrefs.SetFloat ("_precission", c5step [upgradeCount5]);
			PlayerPrefs.SetInt("currentWeapon1",weaponNumber);
		}else{
			float dmg = 100f * Mathf.Pow (1.5f,upgradeCount1);
			PlayerPrefs.SetFloat ("_damageBackup", dmg);
			PlayerPrefs.SetInt ("_ammoSlotBackup", c3step [upgradeCount3]);
			PlayerPrefs.SetFloat ("_militaryBackup", c4step [upgradeCount4]);
			PlayerPrefs.SetFloat ("_precissionBackup", c5step [upgradeCount5]);
			PlayerPrefs.SetInt("currentWeapon2",weaponNumber);
		}

		
		SendStats ();
		
		StartCoroutine ("EquipEffect");
		
	}

	//---------------------UPGRADE

	public void _Upgrade(int weaponUpgradeINT){
		// Stores which stat to upgrade and fills the confirmation panel with its price and the
		// allowed currency buttons; the charge happens in _UpgradeForMoney or _UpgradeForGold.
		Button moneyB = moneyUpgradeB.GetComponent<Button>();
		Button goldB = goldUpgradeB.GetComponent<Button>();
		
		currentUpgradeProcess = weaponUpgradeINT;
		
		// Opened first: its question text is looked up among its active children.
		UpgradeConfirm.SetActive (true);
		if (currentUpgradeProcess == 1) {
			UpgradeConfirm.GetComponentInChildren<Text>().text="Upgrade Tech level?";
			// Money price grows 30 percent per tech level and is rounded down to a multiple of 50:
			// count 0 gives 100 × 1.3^3 = 219.7, cast to 219, 219 / 50 = 4 in integer division, so
			// 200; count 2 gives 371.29 and so 350. Gold is a flat 10 and both buttons are
			// offered.
			float money = 100 * Mathf.Pow (1.3f, (upgradeCount1+3));
			money= ((int)money / 50) * 50;

			moneyUpgrade = (int)money;
			goldUpgrade = 10;	
			UpgradePriceGold.text="10";
			UpgradePriceMoney.text=money.ToString("N");
			goldUpgradeB.SetActive (true);
			moneyUpgradeB.SetActive (true);
		}
		if (currentUpgradeProcess == 2) {
			UpgradeConfirm.GetComponentInChildren<Text>().text="Upgrade Speed?";
			// Stats 2 to 5 share one price ladder: the first step costs 5000 money only, the
			// second 50 gold only, the third 200 gold only. At count 3 or more no branch matches,
			// so the buttons and stored prices stay as the previous _Upgrade call left them.
			if(upgradeCount2==0){
				goldUpgradeB.SetActive (false);
				moneyUpgradeB.SetActive (true);
				moneyUpgrade = 5000;
				UpgradePriceMoney.text=5000.ToString("N");
			}
			if(upgradeCount2==1){
				goldUpgradeB.SetActive (true);
				moneyUpgradeB.SetActive (false);
				UpgradePriceGold.text="50";
				goldUpgrade = 50;
			}
			if(upgradeCount2==2){
				goldUpgradeB.SetActive (true);
				moneyUpgradeB.SetActive (false);
				UpgradePriceGold.text="200";
				goldUpgrade = 200;
			}
		}
		if (currentUpgradeProcess == 3) {
			UpgradeConfirm.GetComponentInChildren<Text>().text="Upgrade Magazine size?";
			if(upgradeCount3==0){
				goldUpgradeB.SetActive (false);
				moneyUpgradeB.SetActive (true);
				moneyUpgrade = 5000;
				UpgradePriceMoney.text=5000.ToString("N");
			}
			if(upgradeCount3==1){
				goldUpgradeB.SetActive (true);
				moneyUpgradeB.SetActive (false);
				UpgradePriceGold.text="50";
				goldUpgrade = 50;
				}
			if(upgradeCount3==2){
				goldUpgrade=200;
				goldUpgradeB.SetActive (true);
				moneyUpgradeB.SetActive (false);
				UpgradePriceGold.text="200";
				}

		}
		if (currentUpgradeProcess == 4) {
			UpgradeConfirm.GetComponentInChildren<Text>().text="Upgrade Military grade?";
			if(upgradeCount4==0){
				goldUpgradeB.SetActive (false);
				moneyUpgradeB.SetActive (true);
				moneyUpgrade = 5000;
				UpgradePriceMoney.text=5000.ToString("N");
			}
			if(upgradeCount4==1){
				goldUpgradeB.SetActive (true);
				moneyUpgradeB.SetActive (false);
				UpgradePriceGold.text="50";
				goldUpgrade = 50;
			}
			if(upgradeCount4==2){
				goldUpgradeB.SetActive (true);
				moneyUpgradeB.SetActive (false);
				UpgradePriceGold.text="200";
				goldUpgrade = 200;
			}
		}
		if (currentUpgradeProcess == 5) {
			UpgradeConfirm.GetComponentInChildren<Text>().text="Upgrade Precision?";
			if(upgradeCount5==0){
				goldUpgradeB.SetActive (false);
				moneyUpgradeB.SetActive (true);
				moneyUpgrade = 5000;
				UpgradePriceMoney.text=5000.ToString("N");
			}
			if(upgradeCount5==1){
				goldUpgradeB.SetActive (true);
				moneyUpgradeB.SetActive (false);
				UpgradePriceGold.text="50";
				goldUpgrade = 50;
			}
			if(upgradeCount5==2){
				goldUpgradeB.SetActive (true);
				moneyUpgradeB.SetActive (false);
				UpgradePriceGold.text="200";
				goldUpgrade = 200;
			}

		}
		// Values 6 and 0 only put an error text in the panel; no price or button is set.
		if (currentUpgradeProcess == 6) {
			UpgradeConfirm.GetComponentInChildren<Text>().text="ERROR";

		}
		if (currentUpgradeProcess == 0) {
			UpgradeConfirm.GetComponentInChildren<Text>().text="NULL ERROR";
		}
	}
	
	/// <summary>
	/// The argument is replaced by moneyUpgrade, so the price always comes from the last _Upgrade
	/// call. On success the panel closes, money is deducted at once and UpgradeNow applies the
	/// upgrade.
	/// </summary>
	public void _UpgradeForMoney(int Money ){

		Money = moneyUpgrade;
		//Money >= weapon cost
		if (GamePrefs.money >= Money) {
			UpgradeConfirm.SetActive(false);
			GamePrefs.money = GamePrefs.money - Money;
			StartCoroutine ("UpgradeNow");	
		} else {
			moneyBuy.SetActive(true);
		}
	}
	
	/// <summary>
	/// Gold counterpart: charges goldUpgrade and shows buyGold when the balance is short.
	/// </summary>
	public void _UpgradeForGold(int Gold){
		Gold = goldUpgrade;
		if (GamePrefs.gold >= Gold) {
			UpgradeConfirm.SetActive(false);
			GamePrefs.gold = GamePrefs.gold - Gold;
			StartCoroutine ("UpgradeNow");

		} else {
			buyGold.SetActive(true);
		}
	}
	
	
	/// <summary>
	/// Applies the pending upgrade after a 0.1 s wait, stores the new count in GamePrefs and
	/// PlayerPrefsX, saves and refreshes stats. currentUpgradeProcess is read after the wait, so a
	/// new _Upgrade call during it changes which stat is raised.
	/// </summary>
	IEnumerator UpgradeNow(){


		StartCoroutine ("specialFunction");

		yield return new WaitForSeconds (0.1f);
		
		if(currentUpgradeProcess==1){
			// Tech level rises globally, then is clamped for this weapon: with MaxUpgrades 4 and
			// techLevel reaching 4, upgradeCount1 becomes 4 and the button is disabled.
			GamePrefs.techLevel ++;
			if (GamePrefs.techLevel >= MaxUpgrades) {
				upgradeDamage.interactable=false;
				upgradeCount1=MaxUpgrades;
			}else{
				upgradeDamage.interactable=true;
				upgradeCount1=GamePrefs.techLevel;
				
			}
			GamePrefs.WeaponUpgrades1[weaponNumber] = upgradeCount1;
			PlayerPrefsX.SetIntArray ("WeaponUpgrades1", GamePrefs.WeaponUpgrades1);
		}
		if(currentUpgradeProcess==2){
			// Counts 2 to 5 rise by one with no limit here; the stat tables must already hold the
			// new index before SendStats reads it.
			upgradeCount2 = upgradeCount2+1;
			GamePrefs.WeaponUpgrades2[weaponNumber] = upgradeCount2;
			Debug.Log (upgradeCount2+"+++++"+GamePrefs.WeaponUpgrades2[weaponNumber]);
			PlayerPrefsX.SetIntArray ("WeaponUpgrades2", GamePrefs.WeaponUpgrades2);
		}
		if(currentUpgradeProcess==3){
			upgradeCount3 = upgradeCount3+1;
			GamePrefs.WeaponUpgrades3[weaponNumber] = upgradeCount3;
			Debug.Log (upgradeCount3+"+++++"+GamePrefs.WeaponUpgrades3[weaponNumber]);
			PlayerPrefsX.SetIntArray ("WeaponUpgrades3", GamePrefs.WeaponUpgrades3);
		}
		if(currentUpgradeProcess==4){
			upgradeCount4 = upgradeCount4+1;
			GamePrefs.WeaponUpgrades4[weaponNumber] = upgradeCount4;
			PlayerPrefsX.SetIntArray ("WeaponUpgrades4", GamePrefs.WeaponUpgrades4);
		}
		if(currentUpgradeProcess==5){
			upgradeCount5 = upgradeCount5+1;
			GamePrefs.WeaponUpgrades5[weaponNumber] = upgradeCount5;
			PlayerPrefsX.SetIntArray ("WeaponUpgrades5", GamePrefs.WeaponUpgrades5);
		}
		
		GamePrefs.savePrefs ();
		SendStats ();
	}

	IEnumerator specialFunction(){
		yield break;
	}



	//------------------- EFFECTS
	IEnumerator EquipEffect(){
		yield break;
	}

	IEnumerator NormalEffect(){
		yield break;
	}

	IEnumerator BuyEffect(){
		yield return new WaitForSeconds (0.2f);
		yield break;
	}
	

	/// <summary>
	/// Persists on destroy: the tech level, this weapon's values for each slot it fills (a weapon
	/// in both slots writes both key sets), all five upgrade arrays, and achievement checks.
	/// </summary>
	void OnDestroy(){
		PlayerPrefs.SetInt ("techlevel", GamePrefs.techLevel);




		if (GamePrefs.currentWeapon1 == weaponNumber) {
			GamePrefs.handgun1=handgun;
			float dmg = c1step * Mathf.Pow (GameSettings.techmultiplier,upgradeCount1);
			PlayerPrefs.SetFloat ("_damage", dmg);
			PlayerPrefs.SetFloat ("_firerate", c2step [upgradeCount2]);
			PlayerPrefs.SetInt ("_ammoSlot", c3step [upgradeCount3]);
			PlayerPrefs.SetFloat ("_military", c4step [upgradeCount4]);
			PlayerPrefs.SetFloat ("_precission", c5step [upgradeCount5]);

		}
		if (GamePrefs.currentWeapon2 == weaponNumber) {
			GamePrefs.handgun2=handgun;
			
			float dmg = c1step * Mathf.Pow (GameSettings.techmultiplier,upgradeCount1);
			PlayerPrefs.SetFloat ("_damageBackup", dmg);
			PlayerPrefs.SetFloat ("_firerateBackup", c2step [upgradeCount2]);
			PlayerPrefs.SetInt ("_ammoSlotBackup", c3step [upgradeCount3]);
			PlayerPrefs.SetFloat ("_militaryBackup", c4step [upgradeCount4]);
			PlayerPrefs.SetFloat ("_precissionBackup", c5step [upgradeCount5]);

			// In world4 the backup weapon number is not written to PlayerPrefs; in other states it
			// is.
			if(GamePrefs._gameState == GamePrefs.GameState.world4){
			}else{
			//Prevents cheating
			PlayerPrefs.SetInt("currentWeapon2",weaponNumber);
			}
		}



		

		// All five arrays are written even though UpgradeNow already saved the one it changed.
		PlayerPrefsX.SetIntArray ("WeaponUpgrades1", GamePrefs.WeaponUpgrades1);
		PlayerPrefsX.SetIntArray ("WeaponUpgrades2", GamePrefs.WeaponUpgrades2);
		PlayerPrefsX.SetIntArray ("WeaponUpgrades3", GamePrefs.WeaponUpgrades3);
		PlayerPrefsX.SetIntArray ("WeaponUpgrades4", GamePrefs.WeaponUpgrades4);
		PlayerPrefsX.SetIntArray ("WeaponUpgrades5", GamePrefs.WeaponUpgrades5);

		//Badge from the community
		if(GamePrefs.OwnedWeapons[2] & GamePrefs.OwnedWeapons[15] & GamePrefs.OwnedWeapons[16])
		{
			// Reported whenever this panel is destroyed while weapons 2, 15 and 16 are owned; the
			// non-short-circuit & reads every index, so OwnedWeapons needs at least 17 entries.
			GPGinit.ReportAchivement (100, "ACHIEVEMENT_ID_BADGE_OF_THE_COMMUNITY");
		}

		// Needs weapons 3 to 7, 9 and 11 to 14 all owned, and is reported again on every destroy
		// while that holds.
		if(GamePrefs.OwnedWeapons[4] &
		   GamePrefs.OwnedWeapons[3] &  GamePrefs.OwnedWeapons[5] & GamePrefs.OwnedWeapons[6] & 
		   GamePrefs.OwnedWeapons[7] & GamePrefs.OwnedWeapons[9] & GamePrefs.OwnedWeapons[11] &
		   GamePrefs.OwnedWeapons[12] & GamePrefs.OwnedWeapons[13] & GamePrefs.OwnedWeapons[14])
		{
			GPGinit.ReportAchivement (100, "ACHIEVEMENT_ID_FIREARMS_ENTHUSIAST");
		}
		
	}

	/// <summary>
	/// Keeps this panel active only when it is the weapon in GamePrefs.currentWeaponList, which
	/// each panel sets to its own number in OnEnable.
	/// </summary>
	public void SwitchSecundary(bool backup){
		if(backup)
			BackupWeapon=true;
		else
			BackupWeapon=true;


		if (GamePrefs.currentWeaponList != weaponNumber) {
			gameObject.SetActive(false);		
		} else {

			gameObject.SetActive(true);	
		}
	}

}
