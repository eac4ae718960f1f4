/*
 * One entry in the weapon list UI, bound to slot weaponNum of the player's
 * PlayerWeapons.weaponOrder. On start and on enable it shows the equipped marker from the
 * GamePrefs slots and the owned marker from the weapon's haveWeapon flag. Selecting it stores the
 * slot in GamePrefs.currentWeaponList and, through the delays coroutine, fills the shared stats
 * panel from that weapon. Buy, upgrade and equip act on the weapon in currentWeaponList, which
 * need not be this entry's own. Equip choices are saved to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;


public class weponlist : MonoBehaviour {
	
	public int weaponNum;

	public Sprite[] WeaponImg;
	public GameObject WeaponImgPrim;
	public GameObject weaponStats;

	public GameObject Equiped;
	public GameObject Owned;

	public GameObject weaponCamObj;
	
	public bool backupWeapon;

	public GameObject PlayerObj;

	private PlayerWeapons playweapons;
	private WeaponBehavior CurrentWeaponBehaviorComponent;



	public static float[] w1 = new float[10];
	public static float[] w2 = new float[10];
	public static float[] w3 = new float[10];
	public static float[] w4 = new float[10];
	public static float[] w5 = new float[10];

	public void Start(){
		// The 1 is replaced at once by the saved "weaponList" value, which is 0 when the key is
		// absent.
		GamePrefs.currentWeaponList = 1;
		GamePrefs.currentWeaponList = PlayerPrefs.GetInt("weaponList");
		weaponCamObj.SetActive (false);

		if (GamePrefs.currentWeapon1 == weaponNum){
			Equiped.SetActive(true);
		}
		
		if (GamePrefs.currentWeapon2 == weaponNum){
			Equiped.SetActive(true);
		}
		

		if (GamePrefs.OwnedWeapons[weaponNum])
		{
			Owned.SetActive(true);
		}
		else{
			Owned.SetActive(false);
		}
		
		playweapons = PlayerObj.GetComponentInChildren<PlayerWeapons>();
		CurrentWeaponBehaviorComponent = playweapons.weaponOrder[weaponNum].GetComponent<WeaponBehavior>();
		
		// Each entry pushes the saved primary and backup slots into the player's weapon component.
		playweapons.firstWeapon = GamePrefs.currentWeapon1;
		playweapons.backupWeapon = GamePrefs.currentWeapon2;

		// This haveWeapon check overrides the OwnedWeapons result above as the final state of
		// Owned.
		if (CurrentWeaponBehaviorComponent.haveWeapon)
		{
			Owned.SetActive(true);
		}
		else
		{
			Owned.SetActive(false);
		}
		if (GamePrefs.currentWeaponList == weaponNum) {
			selectWeapon();
		}
		// Expects a direct child named "Title" with a Text, labelled with the weapon object's
		// name.
		GameObject noimani = transform.Find ("Title").gameObject;
		noimani.GetComponent<Text> ().text = playweapons.weaponOrder [weaponNum].name + "";
	}
	

	
	public void selectWeapon(){
		GamePrefs.currentWeaponList = weaponNum;
		StartCoroutine("delays");
	}


	/// <summary>
	/// Hides the stats panel for 0.2 seconds, then fills its direct children by name: c1 to c5 get
	/// damage, fire rate, clip size, reload time and range; Buy shows only for unowned weapons,
	/// Upgrade only for owned ones, Equip only for an owned weapon that is not already primary.
	/// </summary>
	IEnumerator delays(){
		weaponCamObj.SetActive (false);
		CurrentWeaponBehaviorComponent = 	playweapons.weaponOrder[GamePrefs.currentWeaponList].GetComponent<WeaponBehavior>();
		weaponStats.gameObject.SetActive(false);
		yield return new WaitForSeconds(0.2f);
		weaponStats.gameObject.SetActive(true);

		// GetComponentInChildren returns weaponStats' own Transform, and iterating a Transform
		// visits its direct children only.
		Transform allChildren = weaponStats.GetComponentInChildren<Transform>();
		foreach (Transform child in allChildren) {
			
			if(child.name == ("c1"))
			{
				child.GetComponent<Text>().text = CurrentWeaponBehaviorComponent.damage + "";
				
			}
			if(child.name == ("c2"))
			{
				child.GetComponent<Text>().text = CurrentWeaponBehaviorComponent.fireRate + "";
				
			}
			
			if(child.name == ("c3"))
			{
				child.GetComponent<Text>().text = CurrentWeaponBehaviorComponent.bulletsPerClip + "";
				
			}
			if(child.name == ("c4"))
			{
				child.GetComponent<Text>().text = CurrentWeaponBehaviorComponent.reloadTime + "";
				
			}
			
			if(child.name == ("c5"))
			{
				child.GetComponent<Text>().text = CurrentWeaponBehaviorComponent.range + "";
				
			}
			
			if(child.name == ("name"))
			{				
				child.GetComponent<Text>().text = playweapons.weaponOrder[GamePrefs.currentWeaponList].name + "";
			}
			
			if(child.name == ("Buy"))
			{				
				if (CurrentWeaponBehaviorComponent.haveWeapon)
				{
					child.gameObject.SetActive(false);
					
				}
				else
				{
					child.gameObject.SetActive(true);
					
				}
				
			}
			if(child.name == ("Upgrade"))
			{				
				if (CurrentWeaponBehaviorComponent.haveWeapon)
				{
					child.gameObject.SetActive(true);
					
				}
				else
				{
					child.gameObject.SetActive(false);
					
				}
				
			}
			if(child.name == ("Equip"))
			{				
				if (GamePrefs.currentWeapon1 == GamePrefs.currentWeaponList)
				{
					child.gameObject.SetActive(false);
				}
				else if (CurrentWeaponBehaviorComponent.haveWeapon)
				{
					child.gameObject.SetActive(true);
				}
				else
				{
					child.gameObject.SetActive(false);
				}
			}
			weaponCamObj.SetActive (true);
		}
	
	}
	
	/// <summary>
	/// OnEnable runs before Start on first activation, so it looks up playweapons itself instead of
	/// relying on Start.
	/// </summary>
	void OnEnable() {
		weaponCamObj.SetActive (true);
		if(GamePrefs.currentWeapon1 != weaponNum && GamePrefs.currentWeapon2 != weaponNum)
		{
			Equiped.SetActive(false);
		}
		else {
			Equiped.SetActive(true);
		}

		playweapons = PlayerObj.GetComponentInChildren<PlayerWeapons>();
		
		CurrentWeaponBehaviorComponent = 		playweapons.weaponOrder [weaponNum].GetComponent<WeaponBehavior>();

		if (CurrentWeaponBehaviorComponent.haveWeapon) {
			Owned.SetActive(true);
		}
		else{
			Owned.SetActive(false);
		}
	}
	/// <summary>
	/// Changes only the in-memory haveWeapon flag of the selected weapon; the Buy and Upgrade
	/// buttons reflect it the next time delays runs.
	/// </summary>
	public void buyWeapon(){
		
		CurrentWeaponBehaviorComponent = 	playweapons.weaponOrder[GamePrefs.currentWeaponList].GetComponent<WeaponBehavior>();
		CurrentWeaponBehaviorComponent.haveWeapon = true;
		weaponStats.SetActive (true);
		
	}
	
	public void upgrade(){
		CurrentWeaponBehaviorComponent = 	playweapons.weaponOrder[GamePrefs.currentWeaponList].GetComponent<WeaponBehavior>();
		// Each upgrade adds 10 damage, 5 rounds per clip and 5 range, e.g. 30 damage becomes 40,
		// then redraws the stats.
		CurrentWeaponBehaviorComponent.damage = CurrentWeaponBehaviorComponent.damage + 10f;
		CurrentWeaponBehaviorComponent.bulletsPerClip = CurrentWeaponBehaviorComponent.bulletsPerClip + 5;
		CurrentWeaponBehaviorComponent.range = CurrentWeaponBehaviorComponent.range + 5f;

		StartCoroutine("delays");
				
	}
	
	
	/// <summary>
	/// Saved under "firstWeapon"; the preview image is WeaponImg indexed by slot, so WeaponImg
	/// needs an entry for every selectable slot.
	/// </summary>
	public void equip(){
		weaponStats.SetActive (false);
		
		PlayerPrefs.SetInt ("firstWeapon",GamePrefs.currentWeaponList);
		GamePrefs.currentWeapon1 = GamePrefs.currentWeaponList;		
		
		playweapons.firstWeapon = GamePrefs.currentWeapon1;

		weaponStats.SetActive (true);
		Debug.Log (playweapons.firstWeapon);
		WeaponImgPrim.GetComponent<Image>().sprite = WeaponImg[GamePrefs.currentWeaponList];
		
	}
	
	
	/// <summary>
	/// Saved under "backupWeapon"; unlike equip, the preview image is left unchanged.
	/// </summary>
	public void equipBackup(){
		weaponStats.SetActive (false);

		PlayerPrefs.SetInt ("backupWeapon",GamePrefs.currentWeaponList);
		GamePrefs.currentWeapon2 = GamePrefs.currentWeaponList;		
		
		playweapons.backupWeapon = GamePrefs.currentWeapon2;
		weaponStats.SetActive (true);
		Debug.Log (playweapons.backupWeapon);
		
	}

	void OnDisable(){
		weaponCamObj.SetActive (false);

	}
}
