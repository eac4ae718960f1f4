/*
 * Runs the in-mission HUD for a first-person shooter. Start resets per-mission statistics and
 * starts SetupHUD, which finds the player and weapons, scales maximum health and sets grace.
 * LateUpdate then reads public static flags (UPDT, danger, multiKill, zombieCount, headShoot,
 * missionComplete, missionFailed), plays voice clips and spawns popup prefabs under this
 * transform. Nothing is handled unless UPDT and grace are both true, and UPDT is cleared on each
 * pass, so whoever raises a flag must also set UPDT. When the mission ends, countdownTimer runs
 * once, plays a slow-motion ending, awards stars and loads the master scene. Button handlers pass
 * fire, reload, zoom, grenade, turret and special-ammo input to the player and to GamePrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SmokeTest;

/// <summary>
/// Needs a Canvas on the same GameObject: countdownTimer and Fire read its enabled state, and every
/// popup is parented to this transform with worldPositionStays false so it keeps its own UI layout.
/// </summary>
public class HUDControl : MonoBehaviour
{
	//HUD STUFF


    public GameObject timerObject;
    public GameObject DebugPanel;

    public static int ProtectedObjectValue;
    public Slider ProtectedSlider;


    public static bool startInstantiate;

    public static int MissionTime = 999;

    /// <summary>
    /// Kill counter, zeroed in Start. LateUpdate spots new kills by comparing it with zombieTemp,
    /// not by reading its value.
    /// </summary>
    public static int zombieCount = 99;

    public static bool CheckEm;


    public static string missionString;




    public static float weponHitpoints;




    public static float zombieHitpoints;



    public static float initialHitpoits;

    public GameObject autofireButton;
    /// <summary>
    /// Stays false until SetupHUD has found the player, so LateUpdate never reads
    /// FPSPlayerComponnent before it is assigned.
    /// </summary>
    bool grace;
    /// <summary>
    /// Seconds left in the weapon-test countdown run by IEtimer.
    /// </summary>
    int timecount = 59;
    bool _introStop = false;
    public static float introTime = 5;

    public Text levelXP;
    public Slider HealthSlider;
    public FPSPlayer FPSPlayerComponnent;
    public static int missionCount;








    [HideInInspector]
    public GameObject IntroCam;
    /// <summary>
    /// Zeroed in Start and raised once for each headShoot flag that LateUpdate handles.
    /// countdownTimer compares it with the headshot threshold for the third star.
    /// </summary>
    public static int headShootCount;
    public static int enemiesTotal;



    private float hitpointsHud;

    public Text AmmoFirstWeapon;

    public Text BackupWeapon;



    public static int bulletsCount;

    public static float defendingHealth;

    public static int TotalNPC;

    /// <summary>
    /// LateUpdate treats three or more as a multi-kill, then puts it back to zero.
    /// </summary>
    public static int multiKill;

    /// <summary>
    /// One-shot signal: LateUpdate clears it before handling the other flags, so one set gives one
    /// pass.
    /// </summary>
    public static bool UPDT;

    public enum missionObjectives { DefendMission, EscapeMission, TimeAttackMission, miscMission };

    bool notify;

    int tempcount;

    /// <summary>
    /// When LateUpdate sees it, it clears it and starts Walker, unless the mission is already
    /// complete.
    /// </summary>
    public static bool danger;

    public GameObject HeadShootPrefab;

    public GameObject killPrefab;

    public GameObject bloodSplat;

    public GameObject MultiKillPrefab;

    public GameObject dangerPrefab;

    public GameObject Tutorial1;

    public GameObject TutorialGrenade;

    public GameObject MissionFailedPrefab;

    public GameObject MissionSuccsesPrefab;

    public GameObject FadeIN;

    public GameObject FadeOUT;

    public GameObject PauseMenu;

    public GameObject MapHUD;

    /// <summary>
    /// Last zombieCount that LateUpdate has handled.
    /// </summary>
    int zombieTemp;

    int moneyTemp;

    /// <summary>
    /// Cleared by LateUpdate, which then counts the headshot and plays its cue in place of the
    /// plain kill cue.
    /// </summary>
    public static bool headShoot;

    public Text playerEnergy;

    public GameObject loadingPrefab;

    public static bool missionComplete;
    public static bool missionFailed;

    /// <summary>
    /// Set once EnergyCount drops below 70 at any time. It blocks the no-damage statistics even
    /// when final health still earns the second star.
    /// </summary>
    private bool healthFailed;

    public static int revive;

    bool timesUp;


    public GameObject StartPause;

    public GameObject film;

    public static missionObjectives _missions;

    public GameObject inventory;

    public GameObject fire;

    public GameObject primarywep;

    public GameObject secwep;

    GameObject _gamePrefs;

    public GameObject HUDOBJ;


    public PlayerWeapons weaponsComponent;



    public GameObject[] sniperMission;


    private MainGui smoketestComponentMainUI;






    /// <summary>
    /// On the first standard mission, when both currentMission and missionProgress are below 1, it
    /// seeds starter inventory before any other script's Start. Item 5 is the count that _grenade
    /// spends. The &amp; operator on bools gives the same result as &amp;&amp; here, but it
    /// evaluates every operand.
    /// </summary>
    void Awake()
    {



        if (GamePrefs.currentMission < 1 & GamePrefs.missionProgress < 1 & (GamePrefs._gameState == GamePrefs.GameState.StandardMission))


        {
            GamePrefs.InventoryList[5] = 1;
            GamePrefs.InventoryList[1] = 1;
            GamePrefs.inventorySlot1 = 1;
            GamePrefs.inventorySlot2 = 5;

        }

        // GameObject.Find returns null when no object has that name, and GetComponent on it then
        // throws.
        smoketestComponentMainUI = GameObject.Find("_GamePrefs").GetComponent<MainGui>();
    }


    /// <summary>
    /// Only ever turns the flag on. Passing false leaves it unchanged.
    /// </summary>
    public void _StartInstantiate(bool yes)
    {
        if (yes)
        {
            startInstantiate = true;
        }



    }


    public Camera playerCamera;



    /// <summary>
    /// Clips are chosen with the integer Random.Range(0, Length), which excludes its upper bound,
    /// so any index is valid. An empty array gives index 0 and throws.
    /// </summary>
    public AudioClip[] gogogSound;
    public AudioClip[] headshotSound;
    public AudioClip[] killSound;
    public AudioClip[] missionSound;
    public AudioClip[] dangerSound;
    public AudioClip[] multySounds;

    /// <summary>
    /// audioVoiceNormal is used outside world4. In world4 the voice comes through audioVoiceRadio,
    /// after a burst on noiseItercom.
    /// </summary>
    public AudioSource audioVoiceNormal;
    public AudioSource audioVoiceRadio;
    public AudioSource noiseItercom;

    /// <summary>
    /// With these two values the intercom noise starts 0.55 s after the call and the radio voice at
    /// 1.05 s, so the noise leads by half a second whenever voiceDelay is the delay used.
    /// </summary>
    float intecomdelay = 0.55f;
    float voiceDelay = 1.05f;


    /// <summary>
    /// Set when the ending sequence starts. It keeps countdownTimer from starting twice and makes
    /// any later Walker exit at once.
    /// </summary>
    private bool runinfinis = false;


    // Use this for initialization
    void Start()
    {

        // Set again in OnApplicationPause, so fullscreen is reasserted after each pause and each
        // resume.
        Screen.fullScreen = true;
        currentMissionValues.missionstarted = 1;
        // Counts back-to-back replays in the "playagain" preference. Starting mission 3 after
        // mission 2 stores 3 and saves 0; restarting mission 3 saves 1, then 2, and so on.
        if (GamePrefs.playAgain == GamePrefs.currentMission)
        {
            int temp = PlayerPrefs.GetInt("playagain", 0);
            temp++;
            PlayerPrefs.SetInt("playagain", temp);
        }
        else
        {
            GamePrefs.playAgain = GamePrefs.currentMission;
            PlayerPrefs.SetInt("playagain", 0);
        }

        // Example: with 20 levels, missions 21 to 39 and missions 41 and up get water, but mission
        // 40 gets none, since it is neither below 40 nor above 40.
        int MissionsNum = GameObject.Find("_GamePrefs").GetComponent<GamePrefs>().SviLeveli.Length;

        // Hidden here and shown again at the end of SetupHUD, after the player's health has been
        // set.
        HUDOBJ.SetActive(false);

        // Missions beyond the first set of levels, up to twice that number, and every mission
        // above 40 spawn the water prefab, once where the two ranges overlap.
        if (GamePrefs.currentMission > MissionsNum && GamePrefs.currentMission < MissionsNum * 2)
        {
            CallWatter();
        }

        else if (GamePrefs.currentMission > 40)
        {
            CallWatter();
        }


        // Star thresholds are indexed by mission number, so each star array must hold more than
        // currentMission entries.
        GamePrefs.starTemp1 = GamePrefs.star1[GamePrefs.currentMission];
        GamePrefs.starTemp2 = GamePrefs.star2[GamePrefs.currentMission];
        GamePrefs.starTemp3 = GamePrefs.star3[GamePrefs.currentMission];
        // Clears the statistics for the last mission so the ending sequence and the result screens
        // see only this run.
        GamePrefs.lastMissionFailed = false;
        GamePrefs.headshotsLastMission = 0;
        GamePrefs.EnemiesKilledLastMission = 0;
        currentMissionValues.bulletsFiredLastMission = 0;
        currentMissionValues.bulletsHitLastMission = 0;
        GamePrefs.MultiKillsLastMission = 0;
        GamePrefs.grenadeKillsLastMission = 0;
        GamePrefs.pistolKillsLastMition = 0;
        GamePrefs.fullHealthLastMission = 0;
        GamePrefs.firedBullets = 0;
        GamePrefs._UseSpecialAmmo = false;
        GamePrefs.EnergyCount = 100;
        GamePrefs.cancel = false;
        missionComplete = false;
        missionFailed = false;
        multiKill = 0;
        tempcount = MissionTime;
        zombieCount = 0;
        headShootCount = 0;

        // Started by name, which StopCoroutine(string) can use to find it.
        StartCoroutine("SetupHUD");
    }







    /// <summary>
    /// Ending sequence, started once from LateUpdate. It waits until the Canvas is enabled, then
    /// takes the success path, the failure path or neither. With neither flag set it just waits and
    /// ends, and runinfinis stays true, so it will not run again.
    /// </summary>
    IEnumerator countdownTimer()
    {


        yield return new WaitForSeconds(0.2f);
        while (!GetComponent<Canvas>().enabled)
        {
            yield return new WaitForSeconds(0.2f);
        }

        // Success path. It clears missionComplete straight away; runinfinis keeps this coroutine
        // from starting again.
        if (missionComplete)
        {

            if (GamePrefs._gameState != GamePrefs.GameState.world4)
            {
                GetComponent<AudioSource>().Play();
            }
            missionComplete = false;
            GameObject.Find("musicManager").GetComponent<musicManager>().ChangeMusic(0);


            // Bullet time at 0.25 runs through the next waits and is switched off before stars are
            // stored.
            FPSPlayerComponnent.bulletTimeSpeed = 0.25f;
            FPSPlayerComponnent.bulletTimeActive = true;
            yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(2.5f));

            FPSPlayerComponnent.zoomed = true;

            youwinaudio();
            yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(2f));
            GameObject.Find("musicManager").GetComponent<musicManager>().ChangeMusic(4);

            yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(3f));
            FPSPlayerComponnent.bulletTimeActive = false;


            GamePrefs.lastMissionFailed = false;




            // The first star comes with any completion. The other two depend on the game mode
            // below.
            bool st1 = true;
            bool st2 = false;
            bool st3 = false;

            // Reported only when the player ends at or above full health. The exact value of 1 hit
            // point below is a separate case.
            if(FPSPlayerComponnent.hitPoints >= FPSPlayerComponnent.maximumHitPoints)
            {
                Debug.LogWarning("Initital hit points");
                GPGinit.ReportAndCalcAchivementPercent(1, 10, 0, "ACHIEVEMENT_ID_1");
                GPGinit.ReportAndCalcAchivementPercent(1, 1000, 100, "ACHIEVEMENT_ID_2");
                GPGinit.ReportAndCalcAchivementPercent(1, 10000, 1000, "ACHIEVEMENT_ID_3");
            }

            if (FPSPlayerComponnent.hitPoints == 1)
            {
                GPGinit.ReportAndCalcAchivementPercent(100, 100, 0, "ACHIEVEMENT_ID_4");
            }

            if(droneMissionControl.protectedfriends > 0)
            {
                GPGinit.incrementQuest("ACHIEVEMENT_ID_5", droneMissionControl.protectedfriends);
            }

            // Defaults used in SniperMission and world4: 70 % accuracy for star 2 and more than 4
            // headshots for star 3. Other standard modes replace them from GameSettings.
            int tempHealth = 70;
            int temphead = 4;
            int tempPrecission = 70;

            if (GamePrefs._gameState == GamePrefs.GameState.SniperMission || GamePrefs._gameState == GamePrefs.GameState.world4)
            {
                // Accuracy rounded to the nearest percent. Example: 7 hits from 10 shots gives 0.5
                // + 70 = 70.5, which truncates to 70 and meets the 70 threshold.
                int currentPercentage = (int)(0.5f + 100f * currentMissionValues.bulletsHitLastMission / currentMissionValues.bulletsFiredLastMission);
                if (currentPercentage >= tempPrecission)
                {
                    st2 = true;
                }
                Debug.Log("STAR3 >>>>> >" + currentPercentage + " " + currentMissionValues.bulletsHitLastMission + "  " + currentMissionValues.bulletsFiredLastMission);


                // Strictly greater, so the default of 4 needs five or more headshots.
                if (headShootCount > temphead)
                {
                    Debug.Log("STAR3 headshot >" + headShootCount);
                    st3 = true;
                }
            }
            else if (GamePrefs._gameState == GamePrefs.GameState.TestWeapon)
            {
                // Weapon-test sessions store no stars and no progress. They fade out and return to
                // the master scene here.
                GameObject go3 = (GameObject)Instantiate(FadeOUT);
                go3.transform.SetParent(this.transform, false);
                yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(1.5f));
                FPSPlayerComponnent.bulletTimeActive = false;
                GameObject.Find("_GamePrefs").GetComponent<ScreenManager>().LoadMaster();
                yield return new WaitForSeconds(0.2f);

                yield break;
            }

            else
            {


                // Thresholds come from the row for this mission. int.Parse throws if a cell does
                // not hold a plain integer.
                tempHealth = int.Parse(GameSettings.missionValues[GamePrefs.currentMission]["Health"].ToString());
                temphead = int.Parse(GameSettings.missionValues[GamePrefs.currentMission]["Headshots"].ToString());
                tempPrecission = int.Parse(GameSettings.missionValues[GamePrefs.currentMission]["Precission"].ToString());

                // Health as a truncated percent. Example: 143 of 200 hit points gives 71.5, stored
                // as 71.
                int healthCurrenttmp = (int)(((float)FPSPlayerComponnent.hitPoints / (float)FPSPlayerComponnent.maximumHitPoints) * 100);
                Debug.Log("STAR2 healthtmp ????" + healthCurrenttmp +  "---"  +  tempHealth);

                // Star 2 only needs final health at the threshold. The no-damage counters also
                // need healthFailed to be false.
                if (healthCurrenttmp >= tempHealth)
                {
                    if (!healthFailed)
                    {
                        GamePrefs.didntloseAnyHealth++;
                        GamePrefs.fullHealthLastMission = 1;
                        Debug.Log("STAR2 health >" + FPSPlayerComponnent.hitPoints + "---" + FPSPlayerComponnent.maximumHitPoints);
                    }
                    st2 = true;
                }
                // A precision threshold above zero makes accuracy the test for star 3. Otherwise
                // the headshot count is used.
                if (tempPrecission > 0)
                {
                    int currentPercentage = (int)(0.5f + 100f * currentMissionValues.bulletsHitLastMission / currentMissionValues.bulletsFiredLastMission);
                    if (currentPercentage >= tempPrecission)
                    {
                        st3 = true;
                    }
                    Debug.Log("STAR3 >>>>> >" + currentPercentage + " " + currentMissionValues.bulletsHitLastMission + "  " + currentMissionValues.bulletsFiredLastMission);
                }
                else if (headShootCount > temphead)
                {
                    Debug.Log("STAR3 headshot >" + headShootCount);
                    st3 = true;
                }

            }




            GamePrefs.SetStars(GamePrefs.currentMission, st1, st2, st3);

            // Only a win on the furthest unlocked mission opens the next one. With progress at 5,
            // replaying mission 3 leaves it at 5, and winning mission 5 makes it 6.
            if (GamePrefs.currentMission == GamePrefs.missionProgress)
            {
                GamePrefs.missionProgress = GamePrefs.missionProgress + 1;
                Debug.LogWarning(GamePrefs.currentMission + "|||" + GamePrefs.missionProgress);
            }

            // The fade is parented to this canvas before the scene load so it covers the change.
            GameObject go2 = (GameObject)Instantiate(FadeOUT);
            go2.transform.SetParent(this.transform, false);
            yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(1.5f));
            FPSPlayerComponnent.bulletTimeActive = false;

            GameObject.Find("_GamePrefs").GetComponent<ScreenManager>().LoadMaster();
            yield return new WaitForSeconds(0.2f);

            yield break;

        }
        else if (missionFailed)
        {
            GameObject.Find("musicManager").GetComponent<musicManager>().ChangeMusic(0);
            GamePrefs.lastMissionFailed = true;

            FPSPlayerComponnent.bulletTimeSpeed = 0.25f;
            FPSPlayerComponnent.bulletTimeActive = true;



            yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(2.5f));

            FPSPlayerComponnent.zoomed = true;
            GameObject.Find("musicManager").GetComponent<musicManager>().ChangeMusic(5);

            GameObject MFO = (GameObject)Instantiate(MissionFailedPrefab);
            MFO.transform.SetParent(this.transform, false);
            yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(3.5f));


            FPSPlayerComponnent.bulletTimeActive = false;
            GamePrefs.lastMissionFailed = true;

            yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(1f));


            FPSPlayerComponnent.bulletTimeActive = false;
            GameObject go = GameObject.Find("_GamePrefs");
            go.GetComponent<ScreenManager>().LoadMaster();
            yield break;

        }


        yield return new WaitForSeconds(2);

    }


    /// <summary>
    /// Weapon-test timer. After a two-second head start it counts 59 seconds down on the label and
    /// the slider. Numbers under 10 print without padding, as 0:9.
    /// </summary>
    IEnumerator IEtimer()
    {
        timerObject.SetActive(true);

        Text textc = timerObject.GetComponentInChildren<Text>();
        Slider slider = timerObject.GetComponentInChildren<Slider>();

        timecount = 59;
        textc.text = "0:" + timecount;
        slider.maxValue = timecount;
        slider.value = timecount;
        yield return new WaitForSeconds(2);
        while (timecount > 0)
        {
            timecount--;
            yield return new WaitForSeconds(1f);
            textc.text = "0:" + timecount;
            slider.value = timecount;
        }
        textc.text = "0:0";
        Debug.LogError("THIS is sending mission COMPLETE");
        // Setting both flags lets LateUpdate start countdownTimer, which takes its TestWeapon
        // branch and shows "Time's Up!".
        missionComplete = true;
        UPDT = true;
        yield break;

    }





    /// <summary>
    /// Setup run from Start. introTime is set to zero first, so its loop is skipped and only the
    /// one-second wait remains before the player is looked up.
    /// </summary>
    IEnumerator SetupHUD()
    {
        introTime = 0;
        while (introTime > 0)
        {
            introTime--;
            yield return new WaitForSeconds(1);
        }
        yield return new WaitForSeconds(1);

        Debug.Log("vib");
        GameObject.Find("musicManager").GetComponent<musicManager>().ChangeMusic(3);
        FPSPlayerComponnent =
            GameObject.Find("FPS Player").GetComponent<FPSPlayer>();
        playweapons = GameObject.Find("FPS Weapons").GetComponent<PlayerWeapons>();


        // Adds 10 hit points for each player level to the prefab's maximum, then fills health.
        // Example: base 100 at level 3 gives 130.
        FPSPlayerComponnent.maximumHitPoints = FPSPlayerComponnent.maximumHitPoints + (10 * GamePrefs.PlayerLevel);
        FPSPlayerComponnent.hitPoints = FPSPlayerComponnent.maximumHitPoints;


        // Keeping hitpointsHud equal to hitPoints stops LateUpdate from seeing a change or showing
        // blood on its first pass.
        hitpointsHud = FPSPlayerComponnent.hitPoints;
        HealthSlider.maxValue = FPSPlayerComponnent.maximumHitPoints;
        // Grace opens LateUpdate's flag handling, and UPDT forces one pass straight away.
        UPDT = true;
        grace = true;
        HUDOBJ.SetActive(true);
        // Animates the health label and slider up from score, which starts at zero, to full
        // health.
        countTo = StartCoroutine(CountTo((int)FPSPlayerComponnent.hitPoints, playerEnergy));

        if (GamePrefs._gameState == GamePrefs.GameState.StandardMission && GamePrefs.currentMission < 1 & GamePrefs.missionProgress < 1)
        {
            yield return new WaitForSeconds(5);
        }

        // Only the weapon-test mode has the 59-second timer.
        if (GamePrefs._gameState == GamePrefs.GameState.TestWeapon)
        {
            StartCoroutine("IEtimer");
        }
    }



    /// <summary>
    /// Started by LateUpdate when danger is set. It signals PointWalker to move, polls until it
    /// finishes, then a second later plays the danger cue. Sniper and weapon-test modes skip the Go
    /// cue and poll every 0.1 s instead of every second.
    /// </summary>
    IEnumerator Walker()
    {
        if (runinfinis)
        {
            yield break;
        }

        float waittime = 0.5f;
        if (GamePrefs._gameState != GamePrefs.GameState.SniperMission && GamePrefs._gameState != GamePrefs.GameState.TestWeapon)
        {
            gogoaudio();
            waittime = 1f;

        }
        else
        {
            waittime = 0.1f;
        }

        yield return new WaitForSeconds(waittime);
        PointWalker.startMoving = true;
        yield return new WaitForSeconds(waittime);
        while (!PointWalker.finished)
        {
            yield return new WaitForSeconds(waittime);
        }

        yield return new WaitForSeconds(1);
        dangerAudio();

        yield break;
    }

    void killaudio()
    {
        // Random.value lies between 0 and 1, so a kill voice line plays about one time in five.
        // The kill popup below shows on every call while the mission is not complete.
        if (Random.value > 0.8f)
        {

            if (GamePrefs._gameState == GamePrefs.GameState.world4)
            {
                if (!noiseItercom.isPlaying)
                {
                    noiseItercom.PlayDelayed(intecomdelay);
                }

                audioVoiceRadio.clip = killSound[UnityEngine.Random.Range(0, killSound.Length)];
                if (audioVoiceRadio.isPlaying)
                {
                    audioVoiceRadio.PlayDelayed(1.25f);
                }

                else audioVoiceRadio.PlayDelayed(1.25f);

            }

            else
            {
                audioVoiceNormal.clip = killSound[UnityEngine.Random.Range(0, killSound.Length)];
                audioVoiceNormal.Play();
            }
        }

        if (!missionComplete)
        {
            GameObject obj = (GameObject)Instantiate(killPrefab);
            obj.transform.SetParent(this.transform, false);
        }

        return;
    }

    /// <summary>
    /// Acts only outside SniperMission and world4. The label is written on the dangerPrefab asset,
    /// so later copies keep "Go!" until dangerAudio overwrites it with a clip name.
    /// </summary>
    void gogoaudio()
    {
        if (GamePrefs._gameState != GamePrefs.GameState.SniperMission & GamePrefs._gameState != GamePrefs.GameState.world4)
        {
            audioVoiceRadio.clip = gogogSound[UnityEngine.Random.Range(0, gogogSound.Length)];
            dangerPrefab.GetComponentInChildren<Text>().text = "Go!";
            GameObject obj = (GameObject)Instantiate(dangerPrefab);
            obj.transform.SetParent(this.transform, false);
            if (GamePrefs._gameState == GamePrefs.GameState.world4)
            {
                if (!noiseItercom.isPlaying)
                {
                    noiseItercom.PlayDelayed(intecomdelay);
                }

                audioVoiceRadio.clip = gogogSound[UnityEngine.Random.Range(0, gogogSound.Length)];
                if (audioVoiceRadio.isPlaying)
                {
                    audioVoiceRadio.PlayDelayed(1);
                }

                else audioVoiceRadio.PlayDelayed(voiceDelay);
            }

            else
            {
                audioVoiceNormal.clip = gogogSound[UnityEngine.Random.Range(0, gogogSound.Length)];
                audioVoiceNormal.Play();
            }

        }

        return;
    }

    /// <summary>
    /// Plays the win line and shows the success banner. world4 uses the radio voice and every other
    /// mode the normal one. The banner reads "Time's Up!" in weapon-test mode and "You Win"
    /// elsewhere.
    /// </summary>
    void youwinaudio()
    {
        if (GamePrefs._gameState != GamePrefs.GameState.SniperMission)
        {
            if (GamePrefs._gameState == GamePrefs.GameState.world4)
            {
                if (!noiseItercom.isPlaying)
                {
                    noiseItercom.PlayDelayed(intecomdelay);
                }

                audioVoiceRadio.clip = missionSound[UnityEngine.Random.Range(0, missionSound.Length)];
                audioVoiceRadio.clip = missionSound[UnityEngine.Random.Range(0, missionSound.Length)];
                if (audioVoiceRadio.isPlaying)
                {
                    audioVoiceRadio.PlayDelayed(1);
                }
                else audioVoiceRadio.PlayDelayed(voiceDelay);

            }
            else
            {
                audioVoiceNormal.clip = missionSound[UnityEngine.Random.Range(0, missionSound.Length)];
                audioVoiceNormal.Play();
            }
        }

        else if (GamePrefs._gameState != GamePrefs.GameState.TestWeapon)
        {
            audioVoiceNormal.clip = missionSound[UnityEngine.Random.Range(0, missionSound.Length)];
            audioVoiceNormal.Play();
        }

        if (GamePrefs._gameState == GamePrefs.GameState.TestWeapon)
        {
            MissionSuccsesPrefab.GetComponentInChildren<Text>().text = "Time's Up!";
        }
        else
        {
            MissionSuccsesPrefab.GetComponentInChildren<Text>().text = "You Win";
        }

        GameObject obj = (GameObject)Instantiate(MissionSuccsesPrefab);
        obj.transform.SetParent(this.transform, false);


        return;
    }

    /// <summary>
    /// Does nothing once the mission has ended. The popup's label is set to the chosen clip's name
    /// before it is instantiated.
    /// </summary>
    void dangerAudio()
    {
        if(missionFailed || missionComplete)
        {
            return;
        }

        if (GamePrefs._gameState == GamePrefs.GameState.world4)
        {
            if (!noiseItercom.isPlaying)
            {
                noiseItercom.PlayDelayed(intecomdelay);
            }

            audioVoiceRadio.clip = dangerSound[UnityEngine.Random.Range(0, dangerSound.Length)];

            if (audioVoiceRadio.isPlaying)
            {
                audioVoiceRadio.PlayDelayed(1.25f);
            }
            else audioVoiceRadio.PlayDelayed(voiceDelay);
            dangerPrefab.GetComponentInChildren<Text>().text = audioVoiceRadio.clip.name;
        }

        else
        {
            audioVoiceNormal.clip = dangerSound[UnityEngine.Random.Range(0, dangerSound.Length)];
            audioVoiceNormal.Play();
            dangerPrefab.GetComponentInChildren<Text>().text = audioVoiceNormal.clip.name;
        }
        GameObject obj = (GameObject)Instantiate(dangerPrefab);
        obj.transform.SetParent(this.transform, false);

        return;
    }

    /// <summary>
    /// Multi-kill cue: radio voice in world4, otherwise the normal voice delayed 1.55 s, plus the
    /// multi-kill popup.
    /// </summary>
    void multyAudio()
    {
        if (GamePrefs._gameState == GamePrefs.GameState.world4)
        {
            if (!noiseItercom.isPlaying)
            {
                noiseItercom.PlayDelayed(intecomdelay);
            }

            audioVoiceRadio.clip = multySounds[UnityEngine.Random.Range(0, multySounds.Length)];
            if (audioVoiceRadio.isPlaying)
            {
                audioVoiceRadio.PlayDelayed(1.25f);
            }
            else audioVoiceRadio.PlayDelayed(voiceDelay);

        }
        else
        {
            audioVoiceNormal.clip = multySounds[UnityEngine.Random.Range(0, multySounds.Length)];
            audioVoiceNormal.PlayDelayed(1.55f);
        }
        GameObject obj = (GameObject)Instantiate(MultiKillPrefab);
        obj.transform.SetParent(this.transform, false);

        return;
    }

    /// <summary>
    /// In world4 the radio line always starts 1.25 s late. Elsewhere the normal voice waits 0.55 s.
    /// </summary>
    void headshootAudio()
    {
        if (GamePrefs._gameState == GamePrefs.GameState.world4)
        {
            if (!noiseItercom.isPlaying)
            {
                noiseItercom.PlayDelayed(intecomdelay);
            }

            audioVoiceRadio.clip = headshotSound[UnityEngine.Random.Range(0, headshotSound.Length)];
            audioVoiceRadio.PlayDelayed(1.25f);
        }

        else
        {
            audioVoiceNormal.clip = headshotSound[UnityEngine.Random.Range(0, headshotSound.Length)];
            audioVoiceNormal.PlayDelayed(0.55f);
        }
        GameObject obj = (GameObject)Instantiate(HeadShootPrefab);
        obj.transform.SetParent(this.transform, false);

        return;
    }


    private void LateUpdate()
    {
        // Escape counts as a failed mission and loads the master scene at once, without the ending
        // sequence.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            GamePrefs.lastMissionFailed = true;
            UnityEngine.SceneManagement.SceneManager.LoadScene("_MasterLevel");
        }


        if (UPDT & grace)
        {
            UPDT = false;

            if (danger)
            {
                danger = false;
                if (!missionComplete)
                {
                    StartCoroutine("Walker");
                }
            }


            // A multi-kill takes the pass ahead of the plain kill cue, and zombieTemp is not
            // updated. Any kill change is then handled on the next UPDT pass.
            if (multiKill >= 3)
            {
                multiKill = 0;
                Debug.LogWarning(multiKill);
                multyAudio();
                GamePrefs.MultiKillsLastMission++;
            }
            else if (zombieTemp != zombieCount)
            {

                zombieTemp = zombieCount;
                // Headshot kills skip the plain kill cue because the headshot branch below plays
                // its own.
                if (!headShoot)
                {
                    killaudio();
                }

                if (GamePrefs.currentMission < 1)



                {
                    TutorialGrenade = null;
                }

            }

            if (headShoot)
            {
                headShoot = false;
                headShootCount++;
                headshootAudio();
            }

            // Restarts the counter from its current value. The previous run is stopped first so
            // two runs do not both write the slider.
            if (FPSPlayerComponnent.hitPoints != hitpointsHud)
            {
                if (countTo != null) StopCoroutine(countTo);
                countTo = StartCoroutine(CountTo((int)FPSPlayerComponnent.hitPoints, playerEnergy));

                // Blood only on damage. Healing updates the display without it.
                if (hitpointsHud > FPSPlayerComponnent.hitPoints)
                {
                    GameObject obj = (GameObject)Instantiate(bloodSplat);
                    obj.transform.SetParent(this.transform, false);
                }
                hitpointsHud = FPSPlayerComponnent.hitPoints;
                GamePrefs.EnergyCount = FPSPlayerComponnent.hitPoints;

                // An absolute 70 hit points, not the percentage that countdownTimer uses.
                if (GamePrefs.EnergyCount < 70)
                {
                    healthFailed = true;
                }

                if (GamePrefs.currentMission < 1)
                {
                    HealthTut = null;
                }

            }

            // Once either end flag is seen, the ending starts exactly once because of runinfinis.
            if (missionFailed || missionComplete)
            {
                Debug.Log("unknown" + ProtectedObjectValue);

                if (!runinfinis)
                {
                    runinfinis = true;
                    StartCoroutine(countdownTimer());
                }

            }


        }
        // Runs every frame, outside the UPDT gate. The sniper reticle shows only while weapon
        // number 7 is zoomed. With no current weapon the reticle is left as it was.
        if (weaponsComponent.CurrentWeaponBehaviorComponent)
        {
            if (weaponsComponent.CurrentWeaponBehaviorComponent.weaponNumber == 7)
            {
                if (FPSPlayerComponnent.zoomed)
                {
                    sniperzoomreticle.SetActive(true);
                }
                else
                {
                    sniperzoomreticle.SetActive(false);
                }
            }
            else
            {
                sniperzoomreticle.SetActive(false);
            }
        }


    }


    private int score;
    private float duration = 0.5f;
    /// <summary>
    /// Handle of the running CountTo, kept so LateUpdate can stop it before starting a new one.
    /// </summary>
    private Coroutine countTo;






    /// <summary>
    /// Counter method
    /// </summary>
    IEnumerator CountTo(int target, Text currenttext)
	{
		// Lerps from the last shown value to the target over 0.5 s of game time. Negative targets
		// are clamped to 0, and the last assignment lands exactly on the target. Example: from 130
		// to 100, at 0.25 s progress is 0.5 and the label shows 115. Time.deltaTime is scaled, so
		// at a time scale of 0.25 the same animation takes 2 s of real time.
		int start = score;
		if(target < 0){
			target = 0;
		}
		float timer = 0;

		while (timer < duration)
		{
			float progress = timer / duration;
			score = (int)Mathf.Lerp(start, target, progress);
			currenttext.text = score + "";
			HealthSlider.value = score;

			yield return null;
			timer += Time.deltaTime;
		}
		score = target;
		currenttext.text = score + "";
		HealthSlider.value = score;
	}

	/// <summary>
	/// Starts a coroutine by name
	/// </summary>
	/// <param name="name"> Name of the coroutine to start</param>
	public void _corutinestring(string name)
    {
        // The string form finds coroutines only on this behaviour, and a coroutine started this
        // way can later be stopped by the same name.
        StartCoroutine(name);
    }





    public GameObject grenade;

    private PlayerWeapons playweapons;

    public GameObject grenadeText;

    /// <summary>
    /// The label shows the count before this throw. Removing the last grenade destroys the button.
    /// Otherwise a 15-second cooldown counts down in 0.1 steps, about 150 waits, before the button
    /// is enabled again. With grenades left, the quest increments come only after the cooldown.
    /// </summary>
    IEnumerator _grenade()
    {
        grenade.GetComponent<Button>().interactable = false;
        grenade.GetComponentInChildren<Text>().text = GamePrefs.InventoryList[5].ToString();

        playweapons.DropSomething();
        grenadeText.SetActive(true);
        GamePrefs.InventoryList[5]--;
        if (GamePrefs.InventoryList[5] < 1)
        {
            Destroy(grenade.gameObject);
        }
        else
        {
            grenade.GetComponentInChildren<Text>().text = GamePrefs.InventoryList[5].ToString();
            float medRad = 15;
            while (medRad > 0)
            {
                medRad -= 0.1f;
                yield return new WaitForSeconds(0.1f);

                grenadeText.GetComponent<Text>().text = medRad.ToString("F1");

            }
            grenadeText.SetActive(false);
            grenade.GetComponent<Button>().interactable = true;
        }

        GPGinit.incrementQuest("ACHIEVEMENT_ID_6", 1);
        GPGinit.incrementQuest("ACHIEVEMENT_ID_7", 1);
    }


    public GameObject WatterPrefab;

    public void CallWatter()
    {
        Instantiate(WatterPrefab);
    }
    

    public Transform turretLocation;

    public GameObject TurretPrefab;

    /// <summary>
    /// Spawns the turret at turretLocation facing 180 degrees about the vertical axis and spends
    /// one of inventory item 4.
    /// </summary>
    public void callTurret()
    {
        Instantiate(TurretPrefab, turretLocation.transform.position, Quaternion.Euler(0, 180, 0));
        GamePrefs.InventoryList[4]--;
    }

    public GameObject specialAmmoPanel;

    /// <summary>
    /// While special ammo is on, refreshes the item 7 count every 0.55 s. Once the mode is off, it
    /// disables the mode and removes the panel if the stock has run out.
    /// </summary>
    IEnumerator _specAmmo()
    {
        while (GamePrefs._UseSpecialAmmo)
        {
            yield return new WaitForSeconds(0.55f);
            specialAmmoPanel.GetComponentInChildren<Text>().text = GamePrefs.InventoryList[7].ToString();
        }
        if (GamePrefs.InventoryList[7] < 1)
        {
            GamePrefs._UseSpecialAmmo = false;
            Destroy(specialAmmoPanel.gameObject);
        }
    }




    public void _SpecAmmoBB(bool yes)
    {
        // The button toggles the mode and ignores its argument. It is started and stopped by name
        // so that StopCoroutine can find it; turning it off runs it once more for its end check.
        GamePrefs._UseSpecialAmmo = !GamePrefs._UseSpecialAmmo;
        if (GamePrefs._UseSpecialAmmo)
        {
            StartCoroutine("_specAmmo");
        }
        else { StopCoroutine("_specAmmo"); StartCoroutine("_specAmmo"); }
    }





    /// <summary>
    /// The fire hold is set only when pressed while the Canvas is enabled. A release, or a press on
    /// a hidden canvas, clears it.
    /// </summary>
    public void Fire(bool click)
    {
        if (click)
        {
            if (GetComponent<Canvas>().enabled)
            {

                FPSPlayerComponnent.GetComponent<InputControl>().fireHold = true;

            }

            else
            {
                FPSPlayerComponnent.GetComponent<InputControl>().fireHold = false;
            }
        }
        else
        {
            FPSPlayerComponnent.GetComponent<InputControl>().fireHold = false;
        }

        return;
    }

    public void Zoom()
    {
        FPSPlayerComponnent.zoomed = !FPSPlayerComponnent.zoomed;
    }




    public GameObject sniperzoomreticle;
    public Slider zoomslider;
    public Camera sniperCam;
    /// <summary>
    /// The slider value is used directly as the sniper camera's field of view in degrees, so the
    /// slider's range sets the zoom limits.
    /// </summary>
    public void ValueChangeCheck()
    {
        sniperCam.fieldOfView = zoomslider.value;
    }
    public void Reload(bool click)
    {
        if (click)
        {
            FPSPlayerComponnent.GetComponent<InputControl>().reloadPress = true;
        }
        else
        {
            FPSPlayerComponnent.GetComponent<InputControl>().reloadPress = false;
        }

        return;
    }


    public void ShowPauseMenu()
    {

        // The fixed name replaces the "(Clone)" suffix that Instantiate adds.
        GameObject obj = (GameObject)Instantiate(PauseMenu);
        obj.transform.SetParent(this.transform, false);
        obj.name = "PauseMenu";
    }

    public GameObject SaveMePanel;

    public void ShowSaveMePanel()
    {
        GameObject obj = (GameObject)Instantiate(SaveMePanel);
        obj.transform.SetParent(this.transform, false);
        obj.name = "SaveMe";
    }






    public void StopIntro()
    {
    }

    public GameObject HealthTut;

    public void HealthTutorial()
    {
        GameObject go = (GameObject)Instantiate(HealthTut);
        go.transform.SetParent(this.transform, false);
    }

    void OnApplicationPause(bool pauseState)
    {
        Screen.fullScreen = true;
    }
}
