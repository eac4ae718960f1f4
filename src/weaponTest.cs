/*
 * Picks a weapon for the timed test mission from a fixed list, by the timer round count stored in
 * PlayerPrefs, and shows it. If the player does not own it, a special offer sells it for half its
 * gold price; PlayTestMission shows that offer while the countdown key exists, or else starts the
 * test range. ChoseWeaponForTesting must run before the other methods, because it fetches the
 * GameSettings and GamePrefs components they use.
 */
using UnityEngine;
using UnityEngine.UI;

public class weaponTest : MonoBehaviour {

	/// <summary>
	/// Each entry must carry a weaponSetup; its weaponNumber indexes WeaponSprites and
	/// OwnedWeapons.
	/// </summary>
	public GameObject[] posibleWeaponsToTest;
	public Text currentWeaponName;
	public Image currentWeaponImage;
	GameSettings gamesettingscomponent;
	public GameObject specialOfferPanel;
	private int fintweapon;

	//Select weapon
	int selected = 0;

	public Text textTittle;


	//Offer stats
	public GameObject showStats;
	public Text offerName;
	public Image offerImage;
	public Text oldPrice;
	public Text newPrice;
	/// <summary>
	/// Half-price gold offer set by showSpecialOffer and charged by Buy; it stays 0 until an offer
	/// for an unowned weapon is shown.
	/// </summary>
	int price;

	public GameObject buyGold;
	GamePrefs _gamePrefs;

	/// <summary>
	/// Walks timerSetCount + 1 steps through the list, wrapping to 0 at the last index, e.g. with 3
	/// weapons and a count of 2 the result is index 0.
	/// </summary>
	public void ChoseWeaponForTesting(){
		//This is for selecting weapon for testing
		selected = 0;
		int i = 0;
		// With a count of 0 the loop still runs once, so the first pick is index 1 when the list
		// has two or more weapons; a one-entry list stays at 0.
		while (i <= PlayerPrefs.GetInt ("timerSetCount",0)){
			if(selected == posibleWeaponsToTest.Length - 1){
				selected= 0;
				i ++;
			}else{

				selected = selected + 1;
				i ++;
			}
		}
		
		GamePrefs.currentWeaponToTest = posibleWeaponsToTest[selected].GetComponent<weaponSetup>().weaponNumber;


		gamesettingscomponent = GameObject.Find ("_GamePrefs").GetComponent<GameSettings> ();
		_gamePrefs = GameObject.Find ("_GamePrefs").GetComponent<GamePrefs> ();

		currentWeaponImage.sprite = gamesettingscomponent.WeaponSprites [GamePrefs.currentWeaponToTest];
		currentWeaponName.text = gamesettingscomponent.WeaponSprites [GamePrefs.currentWeaponToTest].name;


		Debug.Log ("Calcueltade weapon" + selected);
	}

	public void showStatsss(){
		showStats.SetActive (true);
		showSpecialOffer ();
	}

	/// <summary>
	/// The title reads Special offer while the timerCountdown key exists.
	/// </summary>
	void OnEnable () {
		showStats.SetActive (false);
		ChoseWeaponForTesting ();

		if (PlayerPrefs.HasKey("timerCountdown")) {
			textTittle.text = "Special offer";
		}else{
			textTittle.text = "Weapon available for testing";
		}
	}

	//------------------------OFFER SETUP
	public void showSpecialOffer (){
		ChoseWeaponForTesting ();
		int weaponnumber = posibleWeaponsToTest[selected].GetComponent<weaponSetup>().weaponNumber;

		if(!GamePrefs.OwnedWeapons[weaponnumber]){


			// The cast truncates, e.g. a 75 gold weapon is offered for 37.
			price = (int)(posibleWeaponsToTest[selected].GetComponent<weaponSetup>()._Gold * 0.5f);

			offerImage.sprite = gamesettingscomponent.WeaponSprites [GamePrefs.currentWeaponToTest];
			offerName.text =string.Empty+ gamesettingscomponent.WeaponSprites [GamePrefs.currentWeaponToTest].name;

			specialOfferPanel.SetActive (true);
			
			newPrice.text = price+string.Empty;
			oldPrice.text = posibleWeaponsToTest[selected].GetComponent<weaponSetup>()._Gold+string.Empty;

		}else{
			specialOfferPanel.SetActive (false);
		}
		// Recorded whether or not an offer is shown.
		PlayerPrefs.SetInt ("LastTestWeaponPlayed", PlayerPrefs.GetInt ("timerSetCount",0));
		
		PlayerPrefs.Save ();
		
		
	}

	/// <summary>
	/// Uses price and selected from the last showSpecialOffer; an equal balance is enough.
	/// </summary>
	public void Buy(){
		//Money >= weapon cost
		if (GamePrefs.gold >= price) {
			posibleWeaponsToTest[selected].GetComponent<weaponSetup>().weaponBought= true;
			GamePrefs.OwnedWeapons [posibleWeaponsToTest[selected].GetComponent<weaponSetup>().weaponNumber] = true;
			//Save newly created bool array Component : GamePrefs
			PlayerPrefsX.SetBoolArray ("OwnedWeapons", GamePrefs.OwnedWeapons);
			//Substract amount of gold
			GamePrefs.gold = GamePrefs.gold - price;
			Debug.Log (GamePrefs.gold);
			
			
			specialOfferPanel.SetActive (false);
			//Save 
			GamePrefs.savePrefs ();
		} else {
			buyGold.SetActive(true);
		}

	}

	public void PlayTestMission(){

		int weaponnumber = posibleWeaponsToTest[selected].GetComponent<weaponSetup>().weaponNumber;

		if(!GamePrefs.OwnedWeapons[weaponnumber]){

			// Unowned weapon with the countdown running: the offer is shown instead; once the key
			// is gone the test starts and a new timer is set.
			if (PlayerPrefs.HasKey("timerCountdown")) {
				showSpecialOffer();
				specialOfferPanel.SetActive (true);
			}else{
				//Time's already expired, so we do need to test this weapon

				specialOfferPanel.SetActive (false);
				GamePrefs._gameState = GamePrefs.GameState.TestWeapon;
				GamePrefs.currentMission = 0;

				GetComponent<countdowntimer>().SetTimer();
				
				_gamePrefs.GetComponent<ScreenManager>().StartLoading("TESTRANGE");
			}

		}else{
			// Owned weapon: a timer is set only if none is running, and the test range loads
			// either way.
			if(PlayerPrefs.HasKey("timerCountdown")){
			}else{
				GetComponent<countdowntimer>().SetTimer();
			}
			specialOfferPanel.SetActive (false);
			GamePrefs._gameState = GamePrefs.GameState.TestWeapon;
			GamePrefs.currentMission = 0;
			
			_gamePrefs.GetComponent<ScreenManager>().StartLoading("TESTRANGE");

		}

	}

}
