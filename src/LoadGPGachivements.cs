/*
 * Fills an achievements panel from the Social API and shows the reward for one achievement. On
 * enable it clears old rows. If the local user is signed in, it starts a coroutine that waits for
 * the static description array to load, then builds one row per completed achievement, in order,
 * from a hidden template. The completed count is saved in PlayerPrefs under "finishAch", which
 * CheckForNewAchivements compares against to report how many are new. PrepareRewardPanel fills the
 * reward fields and the panel for one id, and claim later adds those same fields to GamePrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;

public class LoadGPGachivements : MonoBehaviour {
	/// <summary>
	/// Static, so the loaded descriptions are shared by every instance and by
	/// CheckForNewAchivements, and they survive the panel being disabled and enabled again; null
	/// until the load callback runs.
	/// </summary>
	private static IAchievementDescription[] achievementDescriptions;
	private static IAchievement[] achievementOpti;

	public Transform achRoom;
	public GameObject achivementPrefab;
	public GameObject achivementDummy;
	public Text AchivemntPanelTittle;
	public Text achTittle;
	public Text achDescript;
	public RawImage achImage;

	private bool loaded = false;
	/// <summary>
	/// Count of completed achievements found by the current fill; it is reset when a fill starts
	/// and saved when it ends.
	/// </summary>
	private int nti = 0;
	/// <summary>
	/// Set while WaitForLoad or LoadFromUrl is assigning an image, so the other runs poll until it
	/// clears.
	/// </summary>
	private bool working = false;

	// Reward panel
	public Sprite[] allInventory;
	public GameObject  moneyPic;
	public Text moneyR;
	public GameObject goldPic;
	public Text goldR;
	public GameObject inventory1Pic;
	public Image inventory1Sprt;
	public Text inv1Name;
	public Text inv1Quantity;
	public GameObject inventory2Pic;
	public Image inventory2Sprt;
	public Text inv2Name;
	public Text inv2Quantity;
	public GameObject rewardPanel;
	public Text rewardPanelTittle;

	/// <summary>
	/// Reward from the last PrepareRewardPanel call, kept until claim adds it to GamePrefs;
	/// inventory1 and inventory2 index both allInventory and GamePrefs.InventoryList.
	/// </summary>
	private int gold;
	private int money;
	private int inventory1;
	private int quant1;
	private int inventory2;
	private int quant2;

	public void oneTime()
	{
	
			// Both requests are sent only while the descriptions are still null, and their
			// callbacks fill the static fields later, so callers poll instead of reading them
			// right away.
			if (achievementDescriptions == null) {
				Social.LoadAchievementDescriptions (delegate(IAchievementDescription[] descriptions) {
					achievementDescriptions = descriptions;
				});

				Social.LoadAchievements (delegate(IAchievement[] achievements) {
				
					achievementOpti = achievements;
				});
			}
	
	}

	public static int CheckForNewAchivements(){

		if (achievementDescriptions != null) {
			int nti = 0;
			// GetInt gives 0 when the key was never saved, so before the panel is ever filled,
			// every completed achievement counts as new.
			int inik = PlayerPrefs.GetInt ("finishAch");
		
			foreach (IAchievement a in achievementDescriptions) {
				if (a.completed) {
					nti++;
				}
			}
			// Returns completed minus saved: with 5 completed and 3 saved it returns 2, and it
			// returns 0 while nothing is loaded or when the counts match.
			if (inik != nti) {
				nti = nti - inik;
				return nti;
			} else {
				return 0;
			}
		} else {
			return 0;
		}
	}

	void OnEnable(){	

			// Stops a fill still running from an earlier enable before its rows are destroyed, so
			// it cannot keep adding rows to the cleared list.
			StopAllCoroutines ();
			achivementDummy.SetActive (false);
			loaded = false;
			foreach (Transform child in achRoom.transform) {
				Destroy (child.gameObject);
			}
			// The prefab reference is a scene object used as a hidden template; each row is an
			// activated copy of it.
			achivementPrefab.SetActive (false);
			if (Social.localUser.authenticated) {
				loadDescriptions ();
			} else {
				AchivemntPanelTittle.text = "Sign in to see achievement";
			}	
	}

	void loadDescriptions(){

		// Either branch runs the same coroutine; on the first call this also starts the load that
		// the coroutine waits for.
		if (achievementDescriptions == null) {
		
			AchivemntPanelTittle.text = "Loading achievement...";
			oneTime ();
			StartCoroutine ("seeFinishAchivements");
			Debug.LogWarning ("This should be seen only once");
		} else {
		
			StartCoroutine ("seeFinishAchivements");
		}
	}


		IEnumerator seeFinishAchivements() {
			int acheve = 0;
			nti = 0;
			yield return new WaitForSeconds(0.025f);
			// Polls every 0.1 s, with no time limit, until the oneTime callback stores the
			// descriptions.
			while (achievementDescriptions == null) {
				yield return new WaitForSeconds(0.1f);
			}
			foreach (IAchievement achievement in achievementDescriptions){
				// acheve is the 1-based position among all descriptions, counted for completed and
				// incomplete alike: if only the first and third are completed, their rows get 1
				// and 3.
				acheve++;
				if (achievement.completed) {
					nti++;
				// Yielding on the nested coroutine builds rows one at a time, in array order.
				yield return StartCoroutine(ButtonsGet(achievement.id,acheve));

				}
			}
			// Saving this count makes CheckForNewAchivements return 0 until more achievements are
			// completed.
			PlayerPrefs.SetInt("finishAch",nti);
			PlayerPrefs.Save ();
		}

		IEnumerator ButtonsGet(string achId,int achNum){
			Debug.Log ("getAchivementButtons");
			AchivemntPanelTittle.text = "Achievement";
			foreach (IAchievementDescription desck in achievementDescriptions){
				if(desck.id == achId ){


				// Polls every 0.1s until the image arrives, for at most 5 seconds, since the calling
				// loop waits on this; a row whose image never loads is shown without it.
				yield return desck.image;
					for (int tries = 0; desck.image == null && tries < 50; tries++) {
						yield return new WaitForSeconds(0.1f);
					}

					achTittle.text = desck.title;
					achDescript.text = desck.achievedDescription;
					// Parenting with worldPositionStays false makes each row take achRoom's layout
					// instead of keeping the template's world position.
					GameObject go = Instantiate (achivementPrefab);
					go.transform.SetParent (achRoom.transform,false);
					go.SetActive (true);
					go.GetComponent<GPGtrophy>().AchId = achId;
					go.GetComponent<GPGtrophy>().achNum = achNum;


					achTittle.text = desck.title;
					achDescript.text = desck.achievedDescription;
					go.GetComponent<GPGtrophy>().AchImg.texture = desck.image;
			}
		}

	}

	IEnumerator WaitForLoad(RawImage img,IAchievementDescription descimage){


		// Waits while another image load holds the working flag, so only one of these coroutines
		// is between setting and clearing it at a time.
		while (working) {
			yield return new WaitForSeconds(0.1f);
			Debug.Log("WORKING RUNING LATE");
		}
		working = true;
		yield return descimage.image;
		img.texture = descimage.image;
		working = false;
	}



	/// <summary>
	/// Writes the id and number onto the template before copying it, so the new row carries them;
	/// it also counts the row in nti and leaves the row's image to LoadFromUrl.
	/// </summary>
	void getCompleted(string achId,int achNum){
		Debug.Log ("getAchivementButtons");

		foreach (IAchievementDescription desck in achievementDescriptions) {
			if (desck.id == achId) {
				achivementPrefab.GetComponent<GPGtrophy>().AchId = achId;
				achivementPrefab.GetComponent<GPGtrophy>().achNum = achNum;
				achTittle.text = desck.title;
				achDescript.text = desck.achievedDescription;
				achImage.texture = desck.image;
				GameObject go = Instantiate(achivementPrefab);
				go.transform.SetParent(achRoom.transform,false);
				go.SetActive (true);
				nti++;

				StartCoroutine(LoadFromUrl(go.GetComponent<GPGtrophy>().AchImg,desck));

			}
		}
	}


	/// <summary>
	/// Same steps as WaitForLoad, sharing its working flag.
	/// </summary>
	IEnumerator LoadFromUrl(RawImage img,IAchievementDescription descimage){
		
		
		while (working) {
			yield return new WaitForSeconds(0.1f);
			Debug.Log("WORKING RUNING LATE");
		}
		working = true;
		yield return descimage.image;
		img.texture = descimage.image;
		working = false;
	}

	IEnumerator LoadImageFromUrl(string achId,int achNum) {
		foreach (IAchievementDescription achievementDESCI in achievementDescriptions) {
			if (achievementDESCI.id == achId) {
				achivementPrefab.GetComponent<GPGtrophy>().AchId = achId;
				achivementPrefab.GetComponent<GPGtrophy>().achNum = achNum;
				achTittle.text = achievementDESCI.title;
				achDescript.text = achievementDESCI.achievedDescription;

				yield return achievementDESCI.image;
				

				// The template's image is replaced only when it already holds a texture.
				if (achImage.texture != null) {
					achImage.texture = achievementDESCI.image;

				}
				// When the entry for achNum in GamePrefs.collectedAchivements is not 1, the copied
				// row shows the collect prompt instead of the description.
				if (GamePrefs.collectedAchivements [achNum] != 1) {
					achDescript.text = "Tap to collect reward!";
				}
				// Each matching row appears half a second after its texts are set.
				yield return new WaitForSeconds(0.5f);
				GameObject go =  Instantiate(achivementPrefab);
				go.transform.SetParent(achRoom.transform,false);
				go.SetActive (true);

			}
		}
	}

	public void PrepareRewardPanel(string achid){
		// The previous reward is cleared first, so an id that sets only some fields leaves the
		// rest at 0, and an unknown id gives an empty reward.
		gold = 0;
		money = 0;
		inventory1 = 0;
		quant1 = 0;
		inventory2 = 0;
		quant2 = 0;

		Debug.LogWarning (">>>>>>>>>>>>>>"+achid);
		// Maps each known id to its reward; for example, the second case gives money 20000 and
		// gold 30 with no items.
		switch (achid) {
		case "CgkIj6mIzY4MEAIQAQ":
			inventory1 = 1;
			quant1 = 2;
			inventory2 = 5;
			quant2 = 2;
			break;
		case "CgkIj6mIzY4MEAIQAg":
			money = 20000;
			gold = 30;			
			break;
		case "CgkIj6mIzY4MEAIQAw":
			inventory1 = 5;
			quant1 = 20;
			gold = 10;
			break;
		case "CgkIj6mIzY4MEAIQBA":
			inventory1 = 1;
			quant1 = 20;
			gold = 10;
			break;
		case "CgkIj6mIzY4MEAIQBQ":
			money = 30000;
			gold = 30;
			break;
		case "CgkIj6mIzY4MEAIQBw":
			money = 20000;
			gold = 10;
			break;
		case "CgkIj6mIzY4MEAIQCA":
			money = 20000;
			gold = 10;
			break;
		case "CgkIj6mIzY4MEAIQCQ":
			inventory1 = 7;
			quant1 = 1000;
			gold = 10;
			break;
		case "CgkIj6mIzY4MEAIQCg":
			inventory1 = 7;
			quant1 = 2000;
			gold = 20;
			break;
		case "CgkIj6mIzY4MEAIQCw":
			inventory1 = 7;
			quant1 = 9000;
			gold = 50;
			break;
		case "CgkIj6mIzY4MEAIQDA":
			money = 1000;			
			gold = 5;
			break;
		case "CgkIj6mIzY4MEAIQDQ":
			money = 5000;
			gold = 10;
			break;
		case "CgkIj6mIzY4MEAIQDg":
			money = 50000;
			gold = 15;
			break;
		case "CgkIj6mIzY4MEAIQDw":
			money = 50000;
			gold = 20;
			break;
		case "CgkIj6mIzY4MEAIQEA":
			money = 1000;
			gold = 5;
			break;
		case "CgkIj6mIzY4MEAIQEQ":
			money = 7000;
			gold = 10;
			break;
		case "CgkIj6mIzY4MEAIQEg":
			money = 75000;
			gold = 15;
			break;
		case "CgkIj6mIzY4MEAIQEw":
			money = 100000;
			gold = 20;
			break;
		case "CgkIj6mIzY4MEAIQFA":
			money = 2000;
			gold = 5;
			break;
		case "CgkIj6mIzY4MEAIQFQ":
			money = 10000;
			gold = 10;
			break;
		case "CgkIj6mIzY4MEAIQFg":
			money = 1000;
			gold = 5;
			break;
		case "CgkIj6mIzY4MEAIQFw":
			money = 7000;
			gold = 10;
			break;
		case "CgkIj6mIzY4MEAIQGA":
			money = 20000;
			gold = 15;
			break;
		case "CgkIj6mIzY4MEAIQGQ":
			money = 50000;
			gold = 20;
			break;
		case "CgkIj6mIzY4MEAIQGg":
			money = 1000;
			gold = 20;
			break;
		case "CgkIj6mIzY4MEAIQGw":
			money = 10000;
			gold = 40;
			break;
		case "CgkIj6mIzY4MEAIQHA":
			money = 50000;
			gold = 100;
			break;
		case "CgkIj6mIzY4MEAIQHQ":
			inventory1 = 5;
			quant1 = 50;
			inventory2 = 1;
			quant2 = 50;
			break;
		default:
			Debug.Log ("Unknown achivement. Something went wrong!");
			break;
		}
			Debug.LogWarning ("RewardPanelGO");
		// Looks up the scene object named Canvas on every call and takes the RewardPanel object
		// held by its levelHolder.
		GameObject TC = GameObject.Find ("Canvas").GetComponent<levelHolder> ().RewardPanel;

		// prepare panel
		if (gold > 0) {
			goldR.text = gold.ToString ();
			goldPic.SetActive (true);
		} else {
			goldPic.SetActive (false);		
		}
		if (money > 0) {
			moneyR.text = money.ToString ();
			moneyPic.SetActive (true);
		} else {
			moneyPic.SetActive (false);		
		}
		// Each block is shown only for a positive amount; an item's picture comes from
		// allInventory at its index, and its label is that sprite's name.
		if (quant1 > 0) {
			inventory1Sprt.sprite = allInventory [inventory1];
			inv1Name.text = inventory1Sprt.sprite.name.ToString();
			inv1Quantity.text = quant1.ToString ();
			inventory1Pic.SetActive (true);
		} else {
			inventory1Pic.SetActive (false);		
		}
		if (quant2 > 0) {
			inventory2Sprt.sprite = allInventory [inventory2];
			inv2Name.text = inventory2Sprt.sprite.name.ToString();
			inv2Quantity.text = quant2.ToString ();
			inventory2Pic.SetActive (true);
		} else {
			inventory2Pic.SetActive (false);		
		}

		// fill achievement with reward
		string  nameAch = "Achievement reward";
		Debug.LogWarning (">>>>>2>>>>>>>>>");
		// The default title stays when no loaded description has this id.
		foreach (IAchievementDescription a in achievementDescriptions){
			if (a.id == achid) {
				nameAch = a.title;


			
			}
		}

		Debug.LogWarning (">>>>>3>>>>>>>>>");
		// Only nonzero parts are passed on, then the panel is shown under the title.
		if (money != 0)TC.GetComponent<RewardPanel> ().RewardMoney (money);
		if (gold != 0)TC.GetComponent<RewardPanel> ().RewardGold (gold);
		if (quant1 != 0)TC.GetComponent<RewardPanel> ().RewardInventory (inventory1, quant1);
		if (quant2 != 0)TC.GetComponent<RewardPanel> ().RewardInventory (inventory2, quant2);
		TC.GetComponent<RewardPanel> ().ShowPanel (nameAch);


	
	}
	/// <summary>
	/// Adds the reward left by the last PrepareRewardPanel, so it must come after that call, and
	/// claiming twice adds the reward twice. An unused item slot has index and quantity 0, so it
	/// adds 0 to entry 0. For the first case this adds 2 to InventoryList[1] and 2 to
	/// InventoryList[5].
	/// </summary>
	public void claim(){
		GamePrefs.gold += gold;
		GamePrefs.money += money;
		GamePrefs.InventoryList [inventory1] += quant1;
		GamePrefs.InventoryList [inventory2] += quant2;
		CloudSaver.AutoSaveForAll ();
	}

}
