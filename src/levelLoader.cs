/*
 * Exposes inspector fields for a player, weapon camera and weapon; its Start is empty.
 */
using UnityEngine;

public class levelLoader : MonoBehaviour {
	public int RecomendedWeapon;
	public GameObject PlayerObj;

	private PlayerWeapons playweapons;
	private WeaponBehavior CurrentWeaponBehaviorComponent;
	public GameObject weaponCamObj;

	public GameObject NewWeapon;

	void Start () {

	}
}
