/*
 * A mission button on the level-select list sets itself up on enable from the static progress in
 * GamePrefs. The next mission to play gets the highlighted sprite and grey stars. Finished
 * missions get stars coloured from the saved flags and a tilted spacer. Later missions are locked
 * and can't be clicked. Sprites come from the levelHolder on the root transform. A click records
 * the mission in GamePrefs and PlayerPrefs, and LateUpdate on every button then moves the
 * selection marker.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class levelButton : MonoBehaviour {

	public Image buttonImage;
	public int ButtonInt;
	public int FakeMissionInt;
	public GameObject selectedmission;
	public GameObject star1, star2, star3;
	public static bool updwn;
	public GamePrefs _gamePrefs;
	public GameObject panelMaster;
	public GameObject bliss;
	public GameObject Spacer;
	public GameObject Frame;
	public Image portrait;
	public Text levelcounter;
	public scrollRectScript scrollF;

	
	private int tempmission;
	private Color counterColor;

	void Awake()
	{
		// Locked buttons grey the number; unlocked ones put this colour back.
		counterColor = levelcounter.color;
	}

	void OnEnable()
	{
		// In debug mode the limit becomes MissionsMax, and since levelHolder builds buttons 0 to
		// MissionsMax-1, every button then takes the finished branch.
		int unl = GamePrefs.missionProgress;
		if(GameSettings.debuger == true)
		{
			unl = GamePrefs.MissionsMax;
		}

		if(FakeMissionInt == GamePrefs.currentMission) {
			selectedmission.SetActive(true);
		} else {
			selectedmission.SetActive(false);
		}

		Spacer.SetActive(false);
		bliss.SetActive(false);
		

		// The button whose number equals the unlocked count is the next to play: with progress 3,
		// buttons 0 to 2 are finished, 3 is open with grey stars and 4 onward is locked.
		if (FakeMissionInt ==  unl)
		{
			buttonImage.sprite = transform.root.GetComponent<levelHolder>().buttonSprite[1];
			bliss.SetActive(true);
			GetComponent<Button>().interactable = true;
			
			this.star1.GetComponent<Image>().color = Color.gray;
			this.star2.GetComponent<Image>().color = Color.gray;
			this.star3.GetComponent<Image>().color = Color.gray;
            star1.GetComponent<Image>().enabled = true;
            star3.GetComponent<Image>().enabled = true;
            star2.GetComponent<Image>().enabled = true;
			levelcounter.text = FakeMissionInt + "";
			levelcounter.color = counterColor;

		} 
		else if (FakeMissionInt < unl)
		{
			buttonImage.sprite = transform.root.GetComponent<levelHolder>().buttonSprite[ 0	];
			levelcounter.text = "" + FakeMissionInt + "";
			levelcounter.color = counterColor;
			GetComponent<Button>().interactable = true;
			star1.GetComponent<Image>().enabled = true;
			star3.GetComponent<Image>().enabled = true;
			star2.GetComponent<Image>().enabled = true;
			
			this.star1.GetComponent<Image>().color = Color.gray;
			this.star2.GetComponent<Image>().color = Color.gray;
			this.star3.GetComponent<Image>().color = Color.gray;
			
			if(GamePrefs._gameState == GamePrefs.GameState.SniperMission)
			{
				// The star arrays are indexed by mission number, so each needs an entry for every
				// finished mission.
				if (GamePrefs.star1 [FakeMissionInt])
					this.star1.GetComponent<Image>().color = Color.yellow;
				else
					this.star1.GetComponent<Image>().color = Color.gray;
				

				if (GamePrefs.star2 [FakeMissionInt])
					this.star2.GetComponent<Image>().color = Color.yellow;
				else
					this.star2.GetComponent<Image>().color = Color.gray;
				
				
				if (GamePrefs.star3 [FakeMissionInt])
					this.star3.GetComponent<Image>().color = Color.yellow;
				else
					this.star3.GetComponent<Image>().color = Color.gray;

			}
			else{
				if (GamePrefs.star1 [FakeMissionInt])
					this.star1.GetComponent<Image>().color = Color.yellow;
				else
					this.star1.GetComponent<Image>().color = Color.gray;
				
				
				if (GamePrefs.star2 [FakeMissionInt])
					this.star2.GetComponent<Image>().color = Color.yellow;
				else
					this.star2.GetComponent<Image>().color = Color.gray;
				
				
				if (GamePrefs.star3 [FakeMissionInt])
					this.star3.GetComponent<Image>().color = Color.yellow;
				else
					this.star3.GetComponent<Image>().color = Color.gray;
			}
			// The spacer of a finished mission is set to 55 or 120 degrees, however often it is shown.
			Spacer.SetActive(true);
			// Mission 3 gives 3 % 2 == 1 and so 120 degrees; mission 4 gives 55.
			if(FakeMissionInt%2 == 0)
			{

				Spacer.GetComponent<RectTransform>().localEulerAngles = new Vector3(0f,0f,55f);
			}
			else{

				Spacer.GetComponent<RectTransform>().localEulerAngles = new Vector3(0f,0f,120f);


			}
		}
		else {
			buttonImage.sprite = transform.root.GetComponent<levelHolder>().buttonSprite[2];
			levelcounter.text = string.Empty;
			levelcounter.color = Color.grey;
			GetComponent<Button>().interactable = false;
			star1.GetComponent<Image>().enabled = false;
			star3.GetComponent<Image>().enabled = false;
			star2.GetComponent<Image>().enabled = false;
		
			
		}
		// Even numbers, including 0, pin the panel's anchors to 50% across and 20% up the parent;
		// odd numbers keep their existing anchors.
		if (FakeMissionInt % 2 != 1){
			panelMaster.GetComponent<RectTransform>().anchorMin=new Vector2(.5f,.2f);
			panelMaster.GetComponent<RectTransform>().anchorMax=new Vector2(.5f,.2f);
		}
		// Only the first built button has ButtonInt 0, because levelHolder restarts that counter
		// at 1, so this label replaces the number on mission 0 in standard mode.
		if(ButtonInt == 0 &GamePrefs._gameState == GamePrefs.GameState.StandardMission)
		{
			levelcounter.text = "Tutorial";

		}

		if(FakeMissionInt == GamePrefs.currentMission) {
			selectedmission.SetActive(true);
		} else {
			selectedmission.SetActive(false);
		}
	}
	/// <summary>
	/// The marker check below still compares with the previous mission; once currentMission
	/// changes, LateUpdate on every button moves the marker to the new one. The choice is also
	/// saved under the "currentMission" key.
	/// </summary>
	public void loadSelectedLevel(){

		if(FakeMissionInt == GamePrefs.currentMission) {
			selectedmission.SetActive(true);
		} else {
			selectedmission.SetActive(false);
		}

		GamePrefs.currentMission = FakeMissionInt; 
		GamePrefs._selectedMission = FakeMissionInt; 
		PlayerPrefs.SetInt("currentMission",GamePrefs.currentMission);
		scrollF.SelectButton();
	}

	void waitLoad(){
		GamePrefs._selectedMission = FakeMissionInt; 
	}
	
	void O1nEnable() {
		if(FakeMissionInt == GamePrefs.currentMission) {
			selectedmission.SetActive(true);
		} else {
			selectedmission.SetActive(false);
		}
	}

	void Disable() {
		selectedmission.SetActive(false);
	}
	
	/// <summary>
	/// Acts only when currentMission differs from the last value this button saw, so markers change
	/// once per selection rather than every frame.
	/// </summary>
	void LateUpdate () {
		if (tempmission != GamePrefs.currentMission) {
			tempmission = GamePrefs.currentMission;
			if(FakeMissionInt == GamePrefs.currentMission) {
				selectedmission.SetActive(true);
			} else {
				selectedmission.SetActive(false);
			}
		}
	}
}
