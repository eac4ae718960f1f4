using UnityEngine;


[System.Serializable]
public class WeaponObject : ScriptableObject
{
    /// <summary>
    /// Only weaponName gets a default, so description stays null until it is set in the asset.
    /// </summary>
    public string description, weaponName = "Weapon Name Here";	//Name of weapon
	public int cost = 50;									//Cost of weapon
	public float fireRate = 0.5f;							//Fire rating of weapon
	public int damage = 10;									//Damage weapon can do per shot
	public float range = 100f;								//Range of weapon shot projetcile
	public Color color = Color.yellow;						//HUD color of weapon
}
