/*
 * Builds the level-select screen and handles its menu actions. Awake makes sure an object named
 * "_GamePrefs" exists. After a short wait, Start fills buttonHolder with one levelButton per
 * mission. It then polls every 5 seconds whether a reward video is ready, and shows or hides the
 * reward buttons to match. Choosing a world resets the mission selection to the saved progress.
 * The buttonSprite array is read by each levelButton through the root transform.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class levelHolder : MonoBehaviour {

	public Transform buttonHolder;
	public GamePrefs _gamePrefs;
	public GameObject myPrefab;
	bool awakeining;
	public Color[] buttonColors;
	public Sprite[] buttonSprite;

	public  GameObject stndBy;
	public  GameObject questsGO;
	public GameObject GooglePanel;
	public GameObject GamePrefsPrefab;
	public GameObject RewardPanel;
	public GameObject videorewardplus;

	public GameObject mainMenu;
	public GameObject hudMenu;

	public GameObject sniperWorldButton;
	public GameObject World4Button;

	public GameObject purchaseError;

	public GameObject VideoRewardMainButton;
	public GameObject VideoRewardMissionSelectButton;
	public Text VideoRewardCount;
	public Sprite unknownZombie;

    public GameObject fadeout;
    public GameObject fadein;
    public GameObject missionselect;

	void OnEnable()
	{
        _Fadein();
	}

	void Awake () {

		// When the object is created, GamePrefsPrefab keeps pointing at the prefab; only when one
		// already exists is the field replaced by the scene object, which buildButtons then reads.
		if(!GameObject.Find("_GamePrefs")){
			GameObject obj = (GameObject) Instantiate(GamePrefsPrefab);
			obj.name="_GamePrefs";
		}
		else{
			GamePrefsPrefab = GameObject.Find("_GamePrefs");
		}
	}

	IEnumerator Start () {
		if(!GamePrefs.firstStart)
		{
			GameObject.Find("ScreenPanels").GetComponent<MenuControl>().SetupGo();
		}
		
		yield return new WaitForSeconds(0.01f);
		
		buildButtons();
		
		// A nonzero backup weapon unlocks the sniper and fourth-world buttons.
		if(GamePrefs.currentWeapon2 != 0)
		{
			sniperWorldButton.GetComponent<Button>().interactable = true;
			World4Button.GetComponent<Button>().interactable = true;
		}
		VideoRewardMainButton.SetActive(false);

		// First poll after 2 seconds, then every 5 seconds.
		InvokeRepeating ("VideoRewardPanelHome", 2f, 5f);

	}

	public void VideoRewardPanelHome()
	{
		if(androidCall.imaRewardVideo == true)
		{
			VideoRewardCount.text = "watch " + PlayerPrefs.GetInt ("videoreward", 5).ToString () + " more times to get 2 gold";
			// The analytics event fires only when the button goes from hidden to shown, not on
			// every poll.
			if(VideoRewardMainButton.activeSelf == false)
			{
				string ids = "RewardDugmePrikazano!!pozicija***" + "main";
				androidCall.flurryMap (ids);
			}
			VideoRewardMainButton.SetActive (true);
			VideoRewardMissionSelectButton.SetActive (true);
		}
		else
		{
			VideoRewardMainButton.SetActive (false);
			VideoRewardMissionSelectButton.SetActive (false);
		}
	}

	public void _ShowRewardVideoHome()
	{
		VideoRewardMainButton.SetActive (false);
		GameObject.Find("Ads").GetComponent<androidCall>().showVideoForBroji(true,"main");
	}

	public void rewardForVideo()
	{
		// This local hides the field of the same name and is read from the levelHolder on the
		// object named "Canvas"; one money and one gold are granted before the panel opens.
		GameObject RewardPanel = GameObject.Find("Canvas").GetComponent<levelHolder>().RewardPanel;
		RewardPanel.GetComponent<RewardPanel>().RewardMoney(1);
		RewardPanel.GetComponent<RewardPanel>().RewardGold(1);
		RewardPanel.GetComponent<RewardPanel>().ShowPanel("Video reward");
	}

	void buildButtons () {
		int i = GamePrefs.MissionsMax;
		int j = 0;	//MissionNum
		int tb = 0;	//total buttons
		int Cicon = 1;
		int cZ = 4;
		while (j < i) {

			GameObject leveldButton = (GameObject) Instantiate(myPrefab);
			leveldButton.transform.SetParent(buttonHolder, false);

			// tb restarts at 1 once it passes totalMissions: with totalMissions 10, ButtonInt runs
			// 0 to 10 and then 1 to 10 repeatedly, so only the first button gets 0.
			if(tb>GamePrefs.totalMissions)
			{
				tb = 1;
			}

			leveldButton.GetComponent<levelButton>().FakeMissionInt = j;
			leveldButton.GetComponent<levelButton>().ButtonInt = tb;
			leveldButton.name = "Level"+j;

			// Every fourth button (j = 3, 7, 11, ...) gets a portrait frame for the next zombie,
			// starting at AllZombies[1]; the frame is shown whenever Cicon + 1 is still a valid
			// index, even if that zombie has no portrait sprite.
			cZ --;
			if(cZ <=0)
			{
				if(GamePrefsPrefab.GetComponent<GameSettings>().AllZombies.Length > Cicon +1)
				{
					if(GamePrefsPrefab.GetComponent<GameSettings>().AllZombies[Cicon].GetComponent<CharacterDamage>().anfas)
					{
						// The real portrait appears once missionProgress reaches j, e.g. the
						// button for mission 3 reveals it at progress 3; before that the unknown
						// sprite is shown.
						if(GamePrefs.missionProgress > j-1)
						{
							
							leveldButton.GetComponent<levelButton>().portrait.sprite = GamePrefsPrefab.GetComponent<GameSettings>().AllZombies[Cicon].GetComponent<CharacterDamage>().anfas;
						}
						else
						{
							leveldButton.GetComponent<levelButton>().portrait.sprite = unknownZombie;
						}
					}
					leveldButton.GetComponent<levelButton>().Frame.SetActive(true);
				}

				Cicon ++;
				cZ=4;
			}

			leveldButton.SetActive(true);
			j++;
			tb++;

		}

		myPrefab.SetActive(false);
		
		awakeining=true;
	}

	public void destroyButtons () {
		// Only active children are destroyed, so a deactivated template survives; Destroy takes
		// effect at frame end, so old and new buttons coexist until then.
		foreach (Transform child in buttonHolder) {
			if(child.gameObject.activeSelf)
				Destroy(child.gameObject);
		}
		buildButtons ();
	}

	public void PlaySelectedMission()
	{
		_gamePrefs = GameObject.Find("_GamePrefs").GetComponent<GamePrefs>();

		// With no backup weapon and a nonzero primary, weapon 2 is granted and set as backup
		// before the scene loads.
		if((GamePrefs.currentWeapon2 != GamePrefs.currentWeapon1)&&(GamePrefs.currentWeapon2 ==0))
		{
			GamePrefs.OwnedWeapons[2] = true;
			GamePrefs.currentWeapon2 = 2;
		}
		_gamePrefs.GetComponent<ScreenManager>().StartLoading("CityHuge");
	}

    public void _FadeOut()
    {
        GameObject obj = (GameObject)Instantiate(fadeout);
        obj.transform.SetParent(transform, false);
    }

    public void _Fadein()
    {
        GameObject obj = (GameObject)Instantiate(fadein);
        obj.transform.SetParent(transform, false);
    }

    public void SelectMapType(int i)
	{
		// Case 2 leaves the current state unchanged, and unknown values choose world4.
		switch (i) {
		case 0:
			GamePrefs._gameState = GamePrefs.GameState.StandardMission;
			break;
		case 1:
			GamePrefs._gameState = GamePrefs.GameState.SniperMission;
			break;
		case 2:
			break;
		case 3:
			GamePrefs._gameState = GamePrefs.GameState.world4;
			break;
		case 4:
			GamePrefs._gameState = GamePrefs.GameState.TestWeapon;
			break;
		default:
			GamePrefs._gameState = GamePrefs.GameState.world4;
			break;
		}
		GamePrefs.currentMission = 0;
		GamePrefs._selectedMission = 0;
		// Both mission indices then point at the saved progress, so the next unplayed mission is
		// preselected; the zeros above only hold until this read.
		GamePrefs.missionProgress = GamePrefs.getMissionProgress();
		GamePrefs._selectedMission = GamePrefs.missionProgress;
		GamePrefs.currentMission = GamePrefs.missionProgress;
		GamePrefs.getStarsCount();
		Debug.Log(GamePrefs._gameState);
		hudMenu.SetActive (true);
        missionselect.SetActive(true);
        androidCall.callAdvertismentString("WorldSelected");
    }

	public void _sendAdRequest(string tmpstr)
	{
		androidCall.callAdvertismentString(tmpstr);
	}

	public void _openUrl(string tmpstr)
	{
		Application.OpenURL(tmpstr);
	}

	public void _ControlsSetup(int type)
	{
		// Type 3 keeps the current scheme; any unlisted value selects simple.
		switch(type)
		{
		case 1:
			GameSettings._GameControlls = GameSettings.GameControlls.simple;
			break;
		case 2:
			GameSettings._GameControlls = GameSettings.GameControlls.joystickMobile;
			break;
		case 3:
			break;
		default:
			GameSettings._GameControlls = GameSettings.GameControlls.simple;
			break;
		}
	}
}
