/*
 * Holds a ShopController reference and three UI Text fields for one weapon number; on Start it
 * caches the attached AudioSource, then calls SetButton.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;


namespace CompleteProject
{
	public class DisplayWeapon : MonoBehaviour {

		public int weaponNumber;
		public ShopController shopController;
		public Text weaponName;
		public Text cost;
		public Text description;
		private AudioSource source; 


		void Start()
		{	
			source = GetComponent<AudioSource>();
			SetButton();
		
		}

		private void SetButton()
		{
		}

		public void OnClick()
		{
		}




}
}
