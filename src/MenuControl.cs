/*
 * Drives the menu's panel navigation. SetupGo hides NPC-tagged objects and opens the panel that
 * matches the game state on entry, LateUpdate turns each Escape press into closing the topmost
 * overlay or stepping back, and backbutton moves between menu screens. The public static pause
 * flag gates all of this: while it is set, Escape is ignored and the pause button is shown.
 * cancelPause clears pause after three seconds, and exit saves prefs and quits after four seconds
 * unless that lockout is running.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
 
public class MenuControl : MonoBehaviour {
    /// <summary>
    /// Read every LateUpdate; exitWork sets it, pauseLockout clears it, and because it is public
    /// static other classes can set it as well.
    /// </summary>
    public static bool pause;
    public GameObject HUD, exitDialog, MissionFail, MissionScore, mapSelect, LoyaltyReward, mainMenu, missionselect, specialOffer, armory, PauseButton, RateUs;
    /// <summary>
    /// True only while pauseLockout is waiting; exit checks it and refuses to start quitting during
    /// that window.
    /// </summary>
    bool working;
    /// <summary>
    /// Kept between calls, so if none of the tracked panels is active, backbutton acts on the
    /// previous value.
    /// </summary>
    int menuInt;
    public GameObject moneyPanel;
    public GameObject goldPanel;
    public GameObject specialOfferPanel;
    public GameObject storePanel;
    public GameObject achPanel;
    public GameObject settingsPanel;
    /// <summary>
    /// Chooses the opening screen from GamePrefs: when firstStart is false it shows the fail or
    /// score panel, or map select for weapon tests; otherwise it shows map select, adding the
    /// loyalty reward and music track 2 when dayHasPased is set.
    /// </summary>
    public void SetupGo()
    {
        // FindGameObjectsWithTag returns only active objects, so NPCs that are already hidden are
        // skipped.
        GameObject[] NPC = GameObject.FindGameObjectsWithTag("NPC");
        foreach (GameObject NPCs in NPC)
        {
            NPCs.SetActive(false);
        }
        if (!GamePrefs.firstStart)
        {
            if (GamePrefs._gameState != GamePrefs.GameState.TestWeapon)
            {
                if (GamePrefs.lastMissionFailed)
                {
                    MissionFail.SetActive(true);
                }
                else
                {
                    MissionScore.SetActive(true);
                }
            }
            else
            {
                mapSelect.SetActive(true);
                specialOffer.GetComponent<weaponTest>().showStatsss();
            }
        }
        else
        {
            if (!GamePrefs.dayHasPased)
            {
                mapSelect.SetActive(true);
                GameObject.Find("musicManager").GetComponent<musicManager>().ChangeMusic(1);
            }
            else
            {
                // Cleared before the reward opens, so a later call with the flag untouched does
                // not show the reward again.
                GamePrefs.dayHasPased=false;
                LoyaltyReward.SetActive(true);
                mapSelect.SetActive(true);
                GameObject.Find("musicManager").GetComponent<musicManager>().ChangeMusic(2);
            }
        }
    }
    /// <summary>
    /// Leaves pause set for three more seconds, then hides the pause button and clears it.
    /// </summary>
    public void cancelPause()
    {
        StartCoroutine("pauseLockout");
    }
    void LateUpdate()
    {

        // LateUpdate runs after every Update, so this sees a pause flag that other scripts set in
        // the same frame.
        if (!pause)
        {
            PauseButton.SetActive(false);
            // Each press closes one layer, in priority order: the exit dialog (through
            // backbutton), rate-us, money, gold, special offer, achievements, store, settings; if
            // none is open it steps back one screen.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
				if (exitDialog.activeSelf) {
					backbutton();
				}else{
					if (RateUs.activeSelf) {
						RateUs.SetActive (false);
					} else {
						if (moneyPanel.activeSelf) {
							moneyPanel.SetActive (false);
						} else {
							if (goldPanel.activeSelf) {
								goldPanel.SetActive (false);
							} else {
								if (specialOfferPanel.activeSelf) {
									specialOfferPanel.SetActive (false);
								} else {
									if (achPanel.activeSelf) {
										achPanel.SetActive (false);
									} else {
										if (storePanel.activeSelf) {
											storePanel.SetActive (false);
										} else {
											if (settingsPanel.activeSelf) {
												settingsPanel.SetActive (false);
											} else {
												backbutton ();
											}
										}
									}
								}
							}
						}
					}
				}
            }
        }
        else
        {
            PauseButton.SetActive(true);
        }
       
    }

    IEnumerator pauseLockout()
    {
        // Escape stays ignored for the whole wait as well, because pause is only cleared at the
        // end.
        working = true;
        yield return new WaitForSeconds(3);
        PauseButton.SetActive(false);
        pause = false;
        working = false;
    }
    /// <summary>
    /// Every call made while working is false starts another exitWork coroutine.
    /// </summary>
    public void exit()
    {
        Debug.Log("Quiting");
        if (!working)
        {
            StartCoroutine("exitWork");
        }
       
    }
    IEnumerator exitWork()
    {
        // Setting pause first stops Escape handling and shows the pause button during the
        // four-second wait; the save runs before the delay so settings are flushed before
        // quitting.
        pause = true;
        PlayerPrefs.Save();
        yield return new WaitForSeconds(4);
        Application.Quit();
    }


    /// <summary>
    /// Finds the current screen from the active panels. Later checks overwrite earlier ones, so
    /// with several open the exit dialog wins, then armory, mission select, main menu, map select
    /// and loyalty reward.
    /// </summary>
    public void backbutton()
    {

        if (LoyaltyReward.activeSelf) { menuInt = 1; }
        if (mapSelect.activeSelf) { menuInt = 2; }
        if (mainMenu.activeSelf) { menuInt = 3; }
        if (missionselect.activeSelf) { menuInt = 4; }
        if (armory.activeSelf) { menuInt = 5; }
        if (exitDialog.activeSelf) { menuInt = 0; }
        GameObject[] NPC = GameObject.FindGameObjectsWithTag("NPC");
        foreach (GameObject NPCs in NPC)
        {
            NPCs.SetActive(false);
        }

        switch (menuInt)
        {
            // From the loyalty reward or map select, Back opens the exit dialog; map select also
            // hides the HUD.
            case 1: { exitDialog.SetActive(true); break; }
            case 2://map select
                {
                    HUD.SetActive(false);
                    exitDialog.SetActive(true); break;
                }
            // Main menu goes back to map select with the HUD off.
            case 3://main
                {
                    HUD.SetActive(false);
                    mapSelect.SetActive(true);
                    mainMenu.SetActive(false);
                    break;
                }
            case 4://mission select
                {
                    HUD.SetActive(true);
                    mainMenu.SetActive(true);
                    break;
                }
            case 5://armory
                {
                    missionselect.SetActive(true);
                    break;
                }
            // Back while the exit dialog is open closes it and returns to map select with the HUD
            // hidden.
            case 0:
                {
                    exitDialog.SetActive(false);
                    HUD.SetActive(false);
                    mapSelect.SetActive(true);
                    mainMenu.SetActive(false);
                    break;
                }
        }
    }
    /// <summary>
    /// Runs on both pause and resume and forces full-screen mode again, whatever pauseState says.
    /// </summary>
    void OnApplicationPause(bool pauseState)
    {
        Screen.fullScreen = true;
    }
}
