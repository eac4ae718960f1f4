/*
 * Holds the game's progress and settings in static fields and moves them to and from Unity
 * PlayerPrefs, using PlayerPrefsX for arrays. One instance is kept alive across scene loads. Its
 * first Start either seeds default keys, when "speedStart" is not positive, or loads the saved
 * values. It then clears firstStart, so any later copy calls MenuControl.SetupGo on "ScreenPanels"
 * and destroys itself. Stars live in the shared star1/star2/star3 arrays, and _gameState selects
 * the standard, sniper or World4 key set that SetStars, savePrefs and LoadSavedStars use, so it
 * must be set before those calls. CalcDaysPlayed counts play days from stored date strings.
 */
using UnityEngine;
using System;

public class GamePrefs : MonoBehaviour {
    public static bool testBed = false;
    public  static int playAgain=0;
    public static bool cancel = false;
    public static bool handgun1 = false;
    public static bool handgun2 = false;
    /// <summary>
    /// Inspector flag: when set, Awake wipes every PlayerPrefs key and pauses the editor, and Start
    /// then skips CalcDaysPlayed and SetPrefs.
    /// </summary>
    public  bool DELETEPREFS = false;
    public static bool tutorialMode = false;
    public static bool dayHasPased = false;
    /// <summary>
    /// Incremented by CalcDaysPlayed once per session that starts on a new day, and stored under
    /// "DaysPlayed".
    /// </summary>
    public static int DaysPlayed = 0;

	public static bool useJoystick=false;
	/// <summary>
	/// Its length minus one becomes totalMissions, so an array of 10 entries gives 9.
	/// </summary>
	public GameObject[] SviLeveli;
	public GameObject[] SniperMissions;
	public GameObject[] world4missions;
	public static bool test=false;
	public static bool checkSave=false;
	
	//HeroControls prefs
	public static int techLevel=1;
	public static int currentWeapon1 = 0;
	public static int currentWeapon2 = 0;
	/// <summary>
	/// Set to 2 on first start and to currentWeapon1 on later starts.
	/// </summary>
	public static  int currentWeaponList = 2;
	public static int inventorySlot1 = 0;
	public static int inventorySlot2 = 0;
	public static int inventorySlot3 = 0;
	/// <summary>
	/// On later starts this is replaced by the stored array, so its length follows whatever was
	/// saved rather than 30.
	/// </summary>
	public static int[] InventoryList = new int[30];
	public  GameObject testMission;
	public static int[] collectedAchivements=new int[50];
	
	
	public static bool _UseSpecialAmmo=false;
	public static int gold=0;
	public static int money=0;
	/// <summary>
	/// One flag per mission for each of three stars. The same arrays serve every mode, so their
	/// contents are those of the last mode loaded or seeded. First start reallocates them at
	/// MissionsMax.
	/// </summary>
	public static bool[] star1 = new bool[100];
	public static bool[] star2 = new bool[100];
	public static bool[] star3 = new bool[100];
	public static int currentMission = 0;
	
	
	public static int PlayerLevel=0;
	public static int experience=1;
	
	public static int missionProgress=0;
	
	
	/// <summary>
	/// Replaced by the stored array on load, after which index 2 is forced to true, so the stored
	/// array must have at least three entries.
	/// </summary>
	public static bool[] OwnedWeapons = new bool[30];
	public static bool firstStart=true;
	
	/// <summary>
	/// Read back with PlayerPrefs.GetInt, so the loaded value is always a whole number.
	/// </summary>
	public static float EnergyCount=100;

	public static int[] WeaponUpgrades1 = new int[30];
	public static int[] WeaponUpgrades2 = new int[30];
	public static int[] WeaponUpgrades3 = new int[30];
	public static int[] WeaponUpgrades4 = new int[30];
	public static int[] WeaponUpgrades5 = new int[30];
	
	/// <summary>
	/// Size used when fresh star arrays are created. Start resets it to 100 before SetPrefs runs.
	/// </summary>
	public static int MissionsMax = 100;
	public static bool backupWeapon=false; 

	
	
	
	//scren items
	public GameObject screenManager;
    public static int selectedLevel;
	public static int _selectedMission;
	public static int selectedInventory;
	
	//ACHIVMENTS
	public static int fullHealthMission;
	public static int fullHealthLastMission;
	public static int headshotsT;
    public static int headshotsLastMission;
	public static int MultiKills=0;
	public static int MultiKillsLastMission=0;
	public static int didntloseAnyHealth=0;
	public static int grenadeKills;
	public static int grenadeKillsLastMission;
	public static int pistolKillsLastMition;
	public static int enemieskilled;
	public static int EnemiesKilledLastMission;
	public static int firedBullets=0;
	
	public static bool starTemp1;
	public static bool starTemp2;
	public static bool starTemp3;
	
    public static int totalMissions;
	public static bool _autofire;
    public static bool soundButton;
    public static bool music;
	
	public static bool lastMissionFailed=false;
	
	public int firstWeapon;
    public static bool aliasing;
    public static bool bloom;
	public static int allNPCcount=0;
	public static int adverts=1;
	public static int unlockedNonGold=0; 
	public static int unlockedGoldOnly=0;
	public static string autosaveName;

    /// <summary>
    /// Only StandardMission, SniperMission and world4 have their own star keys. In any other state,
    /// SetStars, savePrefs and LoadSavedStars leave the star keys untouched.
    /// </summary>
    public enum GameState
    {
        StandardMission,
        SniperMission,
        MiniGun,
        world4,
        TestWeapon,
        CarMission, HeliMission, TutorialMission, LockerMission
    }

    public static GameState _gameState;

    /// <summary>
    /// Seeded as 1 on first start. After that it is loaded from PlayerPrefs, where a missing key
    /// reads as 0.
    /// </summary>
    public static int goldMultiplyer = 1;
    public static int moneyMultiplyer = 1;

    /// <summary>
    /// Stored as a float. It is written on first start and read back in SetPrefs' load branch.
    /// </summary>
    public static float Tsensitivity = 0.1f;

    public static int currentWeaponToTest=0;

    /// <summary>
    /// firstStart is static, so once the first instance has run SetPrefs, any copy created by a
    /// later scene load refreshes the menu and destroys itself. Destroy is deferred, so the
    /// DELETEPREFS check below still runs.
    /// </summary>
    void Awake()
    {
        if (!firstStart)
        {
            GameObject.Find("ScreenPanels").GetComponent<MenuControl>().SetupGo();
            Destroy(transform.gameObject);
            
        }
        if (DELETEPREFS)
        {
            // Deletes every key, so the next start takes the first-start branch of SetPrefs.
            Debug.LogError("PLAYERPREFS HAS BEEN DELETED"); 
            PlayerPrefs.DeleteAll();
            Debug.Break();
        }

        
    }

    /// <summary>
    /// Repeats the firstStart test from Awake, so only the first instance persists and initialises
    /// the data.
    /// </summary>
    void Start()
    {
        
        
        if (!firstStart)
        {
            GameObject.Find("ScreenPanels").GetComponent<MenuControl>().SetupGo();
            Destroy(transform.gameObject);
        }
        else
        {
            // Keeps this object, and the inspector arrays SviLeveli reads from, alive across
            // scenes.
            DontDestroyOnLoad(transform.gameObject);
            
            if (!DELETEPREFS)
            {
                MissionsMax = 100;
                // Requires a GameSettings component on the same object.
                allNPCcount = GetComponent<GameSettings>().AllZombies.Length;
                // Runs before SetPrefs. It may call MenuControl.SetupGo before any progress has
                // been loaded.
                CalcDaysPlayed();
                SetPrefs();
            }

        }

    }

    /// <summary>
    /// GetInt returns 0 for a missing "speedStart", so a fresh install, or one after DeleteAll,
    /// takes the seeding branch. Both this branch and savePrefs write 1, so every later start takes
    /// the load branch.
    /// </summary>
    void SetPrefs()
    {
        _autofire = true;
        // Autofire and virtual-reality controls are forced on every start, whichever branch
        // follows.
        GameSettings._GameControlls = GameSettings.GameControlls.VirtualReality;
        if (PlayerPrefs.GetInt("speedStart") <= 0)
        {
            

            // The HasKey guard keeps an existing autosave name even when the rest of the data is
            // being reseeded.
            if (!PlayerPrefs.HasKey("autosaveName"))
            {
                // Random.Range with int bounds excludes the upper bound, so names run from
                // Autosave1000 to Autosave9998.
                autosaveName = "Autosave"+UnityEngine.Random.Range(1000,9999).ToString();
                PlayerPrefs.SetString("autosaveName", autosaveName);
            }
           
            PlayerPrefsX.SetIntArray("collectedAchivements", collectedAchivements);
            totalMissions = SviLeveli.Length-1;
            PlayerPrefs.SetInt("totalMissions", totalMissions);
            experience = 0; EnergyCount = 100;
            soundButton = true; music = true; checkSave = true;

            PlayerPrefsX.SetBoolArray("OwnedWeapons", OwnedWeapons);
            PlayerPrefs.SetInt("experience", experience);
            PlayerPrefs.SetInt("PlayerLevel", PlayerLevel);
            // The three arrays are reallocated all false, and the same arrays seed all nine
            // standard, sniper and World4 keys.
            star1 = new bool[MissionsMax];
            star2 = new bool[MissionsMax];
            star3 = new bool[MissionsMax];

            PlayerPrefsX.SetBoolArray("star1standard", star1);
            PlayerPrefsX.SetBoolArray("star2standard", star2);
            PlayerPrefsX.SetBoolArray("star3standard", star3);

            PlayerPrefsX.SetBoolArray("star1sniper", star1);
            PlayerPrefsX.SetBoolArray("star2sniper", star2);
            PlayerPrefsX.SetBoolArray("star3sniper", star3);

            PlayerPrefsX.SetBoolArray("star1World4", star1);
            PlayerPrefsX.SetBoolArray("star2World4", star2);
            PlayerPrefsX.SetBoolArray("star3World4", star3);

            currentWeaponList = 2;
            PlayerPrefs.SetInt("currentWeapon1", currentWeapon1);
            PlayerPrefs.SetInt("currentWeapon2", currentWeapon2);
            PlayerPrefsX.SetIntArray("InventoryList", InventoryList);
            PlayerPrefs.SetInt("inventorySlot1", inventorySlot1);
            PlayerPrefs.SetInt("inventorySlot2", inventorySlot2);
            PlayerPrefs.SetInt("inventorySlot3", inventorySlot3);
            PlayerPrefs.SetInt("techlevel", techLevel);
            PlayerPrefsX.SetIntArray("WeaponUpgrades1", WeaponUpgrades1);
            PlayerPrefsX.SetIntArray("WeaponUpgrades2", WeaponUpgrades2);
            PlayerPrefsX.SetIntArray("WeaponUpgrades3", WeaponUpgrades3);
            PlayerPrefsX.SetIntArray("WeaponUpgrades4", WeaponUpgrades4);
            PlayerPrefsX.SetIntArray("WeaponUpgrades5", WeaponUpgrades5);

            //achivments


            PlayerPrefs.SetInt("enemieskilled", enemieskilled);
            PlayerPrefs.SetInt("headshotsT", headshotsT);
            PlayerPrefs.SetInt("didntloseAnyHealth", didntloseAnyHealth);
            PlayerPrefs.SetInt("grenadeKills", grenadeKills);
            
            PlayerPrefs.SetInt("unlockedGoldOnly", unlockedGoldOnly);
            PlayerPrefs.SetInt("unlockedNonGold", unlockedNonGold);
            PlayerPrefs.SetInt("adverts", adverts);
            PlayerPrefs.SetInt("goldMultiplyer", goldMultiplyer);
            PlayerPrefs.SetInt("moneyMultiplyer", moneyMultiplyer);
            
            PlayerPrefs.SetFloat("Tsensitivity", Tsensitivity);
            
            // A fresh game starts in tutorial mode, with currentMission 1 but the mission
            // selection at 0.
            currentMission = 1;
            PlayerPrefs.SetInt("speedStart", 1);
            tutorialMode = true;
            Debug.LogWarning("<b> This is first start </b>");
            _selectedMission = 0;
        }
        else
        {
            // Load branch: restores the saved counters, currencies, weapons, inventory and
            // settings into the static fields.
            autosaveName = PlayerPrefs.GetString("autosaveName");
            totalMissions = SviLeveli.Length-1;
            
            enemieskilled = PlayerPrefs.GetInt("enemieskilled");
            headshotsT = PlayerPrefs.GetInt("headshotsT");
            grenadeKills = PlayerPrefs.GetInt("grenadeKills");
            enemieskilled = PlayerPrefs.GetInt("enemieskilled");
            didntloseAnyHealth = PlayerPrefs.GetInt("didntloseAnyHealth");
            MultiKills = PlayerPrefs.GetInt("MultiKills");

            OwnedWeapons = PlayerPrefsX.GetBoolArray("OwnedWeapons");
            // Weapon index 2 is always owned after loading, whatever was stored.
            OwnedWeapons[2] = true;
            gold = PlayerPrefs.GetInt("gold");
            money = PlayerPrefs.GetInt("money");
            experience = PlayerPrefs.GetInt("experience");
            PlayerLevel = PlayerPrefs.GetInt("PlayerLevel");
            EnergyCount = PlayerPrefs.GetInt("EnergyCount");
            currentWeapon1 = PlayerPrefs.GetInt("currentWeapon1");
            currentWeapon2 = PlayerPrefs.GetInt("currentWeapon2");
            // The active weapon list follows the first equipped weapon from the save.
            currentWeaponList = currentWeapon1;
            inventorySlot1 = PlayerPrefs.GetInt("inventorySlot1");
            inventorySlot2 = PlayerPrefs.GetInt("inventorySlot2");
            inventorySlot3 = PlayerPrefs.GetInt("inventorySlot3");
            InventoryList = PlayerPrefsX.GetIntArray("InventoryList");
            
            adverts = PlayerPrefs.GetInt("adverts");
            unlockedGoldOnly = PlayerPrefs.GetInt("unlockedGoldOnly");
            unlockedNonGold = PlayerPrefs.GetInt("unlockedNonGold");
            goldMultiplyer = PlayerPrefs.GetInt("goldMultiplyer");
            moneyMultiplyer = PlayerPrefs.GetInt("moneyMultiplyer");

            // If "star1standard" is missing, the older "star1"/"star2"/"star3" arrays are copied
            // into the standard keys. The in-memory arrays then hold those older values.
            if (PlayerPrefs.HasKey("star1standard"))
            {
            }
            else
            {
                star1 = PlayerPrefsX.GetBoolArray("star1");
                star2 = PlayerPrefsX.GetBoolArray("star2");
                star3 = PlayerPrefsX.GetBoolArray("star3");

                PlayerPrefsX.SetBoolArray("star1standard", star1);
                PlayerPrefsX.SetBoolArray("star2standard", star2);
                PlayerPrefsX.SetBoolArray("star3standard", star3);
            }

            // Sniper and World4 keys that are absent are created as all-false arrays of
            // MissionsMax entries, so LoadSavedStars finds them later.
            if (PlayerPrefs.HasKey("star1sniper"))
            {
            }
            else
            {
                PlayerPrefsX.SetBoolArray("star1sniper", new bool[MissionsMax]);
                PlayerPrefsX.SetBoolArray("star2sniper", new bool[MissionsMax]);
                PlayerPrefsX.SetBoolArray("star3sniper", new bool[MissionsMax]);
            }

            if (PlayerPrefs.HasKey("star1World4"))
            {
            }
            else
            {
                PlayerPrefsX.SetBoolArray("star1World4", new bool[MissionsMax]);
                PlayerPrefsX.SetBoolArray("star2World4", new bool[MissionsMax]);
                PlayerPrefsX.SetBoolArray("star3World4", new bool[MissionsMax]);
            }
            // Reloads the stars for the current _gameState before counting, and also sets
            // currentMission and _selectedMission. The two lines after the upgrades repeat that.
            missionProgress= getMissionProgress();
            techLevel = PlayerPrefs.GetInt("techlevel");
            WeaponUpgrades1 = PlayerPrefsX.GetIntArray("WeaponUpgrades1");
            WeaponUpgrades2 = PlayerPrefsX.GetIntArray("WeaponUpgrades2");
            WeaponUpgrades3 = PlayerPrefsX.GetIntArray("WeaponUpgrades3");
            WeaponUpgrades4 = PlayerPrefsX.GetIntArray("WeaponUpgrades4");
            WeaponUpgrades5 = PlayerPrefsX.GetIntArray("WeaponUpgrades5");

            currentMission = missionProgress;
            _selectedMission = missionProgress;

            collectedAchivements = PlayerPrefsX.GetIntArray("collectedAchivements");
            unlockedGoldOnly = PlayerPrefs.GetInt("unlockedGoldOnly");
            unlockedNonGold = PlayerPrefs.GetInt("unlockedNonGold");
            adverts = PlayerPrefs.GetInt("adverts");
            goldMultiplyer = PlayerPrefs.GetInt("goldMultiplyer");
            moneyMultiplyer = PlayerPrefs.GetInt("moneyMultiplyer");
            Tsensitivity = PlayerPrefs.GetFloat("Tsensitivity");
            Debug.Log("Player prefs loaded! Second start");
        }

        // Cleared after either branch, so later instances destroy themselves in Awake/Start.
        firstStart = false;
    }
     
    /// <summary>
    /// Writes the three flags at index level into the shared arrays, then stores the whole arrays
    /// under the key set for the current mode, and flushes to disk. In any other mode nothing is
    /// written and only Save and the log run. level must be below the array length.
    /// </summary>
    public static void SetStars(int level, bool st1,bool st2,bool st3)
    {
        if (_gameState == GameState.StandardMission)
        {
            star1[level] = st1;
            star2[level] = st2;
            star3[level] = st3;

            PlayerPrefsX.SetBoolArray("star1standard", star1);
            PlayerPrefsX.SetBoolArray("star2standard", star2);
            PlayerPrefsX.SetBoolArray("star3standard", star3);
        }


        if (_gameState == GameState.SniperMission)
        {
            star1[level] = st1;
            star2[level] = st2;
            star3[level] = st3;

            PlayerPrefsX.SetBoolArray("star1sniper", star1);
            PlayerPrefsX.SetBoolArray("star2sniper", star2);
            PlayerPrefsX.SetBoolArray("star3sniper", star3);
        }


        if (_gameState == GameState.world4)
        {
            star1[level] = st1;
            star2[level] = st2;
            star3[level] = st3;

            PlayerPrefsX.SetBoolArray("star1World4", star1);
            PlayerPrefsX.SetBoolArray("star2World4", star2);
            PlayerPrefsX.SetBoolArray("star3World4", star3);
        }

        PlayerPrefs.Save();

        Debug.Log("<b>Saving Stars for curent mission : </b>" + level + "|" + st1 + "|" + st2 + "|" + st3);
        

    }

    /// <summary>
    /// Copies the flags into the in-memory arrays at index level in every mode without persisting
    /// them. SetStars or savePrefs must run for them to be stored.
    /// </summary>
    public static void getLevel(int level, bool st1, bool st2, bool st3)
    {
        Debug.Log("Getting stars for mission <b>" + level + "|" + st1 + "|" + st2 + "|" + st3 + "</b>");

        if (_gameState == GameState.SniperMission)
        {
            star1[level] = st1;
            star2[level] = st2;
            star3[level] = st3;
        }
        else
        {
            star1[level] = st1;
            star2[level] = st2;
            star3[level] = st3;
        }

    }
	
	/// <summary>
	/// Stores the stars under the current mode's keys, then the other progress fields. It also
	/// writes "speedStart" as 1 and flushes with PlayerPrefs.Save.
	/// </summary>
	public static void savePrefs()
    {

        Debug.LogWarning("PROVERA");
        
        if (_gameState == GameState.StandardMission)
        {
            PlayerPrefsX.SetBoolArray("star1standard", star1);
            PlayerPrefsX.SetBoolArray("star2standard", star2);
            PlayerPrefsX.SetBoolArray("star3standard", star3);
        }


        if (_gameState == GameState.SniperMission)
        {
            PlayerPrefsX.SetBoolArray("star1sniper", star1);
            PlayerPrefsX.SetBoolArray("star2sniper", star2);
            PlayerPrefsX.SetBoolArray("star3sniper", star3);
        }


        if (_gameState == GameState.world4)
        {
            PlayerPrefsX.SetBoolArray("star1World4", star1);
            PlayerPrefsX.SetBoolArray("star2World4", star2);
            PlayerPrefsX.SetBoolArray("star3World4", star3);
        }

        Debug.LogWarning("SavingPrefs");
        PlayerPrefs.SetInt("gold", gold);
        PlayerPrefs.SetInt("money", money);
        PlayerPrefs.SetString("autosaveName", autosaveName);
        PlayerPrefsX.SetIntArray("collectedAchivements", collectedAchivements);
        PlayerPrefs.SetInt("totalMissions", totalMissions);
        PlayerPrefsX.SetBoolArray("OwnedWeapons", OwnedWeapons);
        PlayerPrefs.SetInt("experience", experience);
        PlayerPrefs.SetInt("PlayerLevel", PlayerLevel);
        PlayerPrefs.SetInt("currentWeapon1", currentWeapon1);
        PlayerPrefs.SetInt("currentWeapon2", currentWeapon2);
        PlayerPrefsX.SetIntArray("InventoryList", InventoryList);
        PlayerPrefs.SetInt("inventorySlot1", inventorySlot1);
        PlayerPrefs.SetInt("inventorySlot2", inventorySlot2);
        PlayerPrefs.SetInt("inventorySlot3", inventorySlot3);
        PlayerPrefs.SetInt("techlevel", techLevel);
        PlayerPrefsX.SetIntArray("WeaponUpgrades1", WeaponUpgrades1);
        PlayerPrefsX.SetIntArray("WeaponUpgrades2", WeaponUpgrades2);
        PlayerPrefsX.SetIntArray("WeaponUpgrades3", WeaponUpgrades3);
        PlayerPrefsX.SetIntArray("WeaponUpgrades4", WeaponUpgrades4);
        PlayerPrefsX.SetIntArray("WeaponUpgrades5", WeaponUpgrades5);

        PlayerPrefs.SetInt("enemieskilled", enemieskilled);
        PlayerPrefs.SetInt("headshotsT", headshotsT);
        PlayerPrefs.SetInt("didntloseAnyHealth", didntloseAnyHealth);
        PlayerPrefs.SetInt("grenadeKills", grenadeKills);
        PlayerPrefs.SetInt("unlockedGoldOnly", unlockedGoldOnly);
        PlayerPrefs.SetInt("unlockedNonGold", unlockedNonGold);
        PlayerPrefs.SetInt("adverts", adverts);
        PlayerPrefs.SetInt("goldMultiplyer", goldMultiplyer);
        PlayerPrefs.SetInt("moneyMultiplyer", moneyMultiplyer);
        
        // Marks the save as existing, so the next SetPrefs takes the load branch.
        PlayerPrefs.SetInt("speedStart", 1);

        PlayerPrefs.Save();
    }

    /// <summary>
    /// Instance method because it reads SviLeveli. It loads much the same data as SetPrefs' load
    /// branch, but it picks the star arrays directly by _gameState.
    /// </summary>
    void loadPrefs()
    {
        Debug.LogWarning("PROVERA");
        autosaveName = PlayerPrefs.GetString("autosaveName");
        totalMissions = PlayerPrefs.GetInt("totalMissions");
        enemieskilled = PlayerPrefs.GetInt("enemieskilled");
        headshotsT = PlayerPrefs.GetInt("headshotsT");
        grenadeKills = PlayerPrefs.GetInt("grenadeKills");
        enemieskilled = PlayerPrefs.GetInt("enemieskilled");
        didntloseAnyHealth = PlayerPrefs.GetInt("didntloseAnyHealth");
        MultiKills = PlayerPrefs.GetInt("MultiKills");

        OwnedWeapons = PlayerPrefsX.GetBoolArray("OwnedWeapons");
        OwnedWeapons[2] = true;
        gold = PlayerPrefs.GetInt("gold");
        money = PlayerPrefs.GetInt("money");
        experience = PlayerPrefs.GetInt("experience");
        PlayerLevel = PlayerPrefs.GetInt("PlayerLevel");
        EnergyCount = PlayerPrefs.GetInt("EnergyCount");
        currentWeapon1 = PlayerPrefs.GetInt("currentWeapon1");
        currentWeapon2 = PlayerPrefs.GetInt("currentWeapon2");
        inventorySlot1 = PlayerPrefs.GetInt("inventorySlot1");
        inventorySlot2 = PlayerPrefs.GetInt("inventorySlot2");
        inventorySlot3 = PlayerPrefs.GetInt("inventorySlot3");
        InventoryList = PlayerPrefsX.GetIntArray("InventoryList");

        if (_gameState == GameState.StandardMission)
        {
            if (PlayerPrefs.HasKey("star1standard"))
            {
                star1 = PlayerPrefsX.GetBoolArray("star1standard");
                star2 = PlayerPrefsX.GetBoolArray("star2standard");
                star3 = PlayerPrefsX.GetBoolArray("star3standard");
            }
            else
            {
                star1 = PlayerPrefsX.GetBoolArray("star1standard");
                star2 = PlayerPrefsX.GetBoolArray("star2standard");
                star3 = PlayerPrefsX.GetBoolArray("star3standard");
            }
        }

        // For sniper and World4, the arrays are replaced only when their keys exist; otherwise
        // they keep their previous contents.
        if (_gameState == GameState.SniperMission)
        {
            if (PlayerPrefs.HasKey("star1sniper"))
            {
                star1 = PlayerPrefsX.GetBoolArray("star1sniper");
                star2 = PlayerPrefsX.GetBoolArray("star2sniper");
                star3 = PlayerPrefsX.GetBoolArray("star3sniper");
            }
        }

        if (_gameState == GameState.world4)
        {
            if (PlayerPrefs.HasKey("star1World4"))
            {
                Debug.LogWarning("TTTTTTT");
                star1 = PlayerPrefsX.GetBoolArray("star1World4");
                star2 = PlayerPrefsX.GetBoolArray("star2World4");
                star3 = PlayerPrefsX.GetBoolArray("star3World4");
            }
        }

        // Calls LoadSavedStars again, which reloads or seeds the star arrays for the current mode
        // before counting.
        missionProgress = getMissionProgress();
        totalMissions = SviLeveli.Length - 1;
        techLevel = PlayerPrefs.GetInt("techlevel");
        WeaponUpgrades1 = PlayerPrefsX.GetIntArray("WeaponUpgrades1");
        WeaponUpgrades2 = PlayerPrefsX.GetIntArray("WeaponUpgrades2");
        WeaponUpgrades3 = PlayerPrefsX.GetIntArray("WeaponUpgrades3");
        WeaponUpgrades4 = PlayerPrefsX.GetIntArray("WeaponUpgrades4");
        WeaponUpgrades5 = PlayerPrefsX.GetIntArray("WeaponUpgrades5");

        currentMission = missionProgress;
        _selectedMission = missionProgress;

        collectedAchivements = PlayerPrefsX.GetIntArray("collectedAchivements");
        unlockedGoldOnly = PlayerPrefs.GetInt("unlockedGoldOnly");
        unlockedNonGold = PlayerPrefs.GetInt("unlockedNonGold");
        adverts = PlayerPrefs.GetInt("adverts");
        goldMultiplyer = PlayerPrefs.GetInt("goldMultiplyer");
        moneyMultiplyer = PlayerPrefs.GetInt("moneyMultiplyer");
    }

	/// <summary>
	/// Loads the three star arrays for the current mode when that mode's first key exists.
	/// Otherwise it writes the current in-memory arrays out and saves. In other states nothing
	/// changes.
	/// </summary>
	public static void LoadSavedStars()
	{
		
		if (_gameState == GameState.StandardMission)
		{
			if (PlayerPrefs.HasKey("star1standard"))
			{
				star1 = PlayerPrefsX.GetBoolArray("star1standard");
				star2 = PlayerPrefsX.GetBoolArray("star2standard");
				star3 = PlayerPrefsX.GetBoolArray("star3standard");
			}
			else
			{
                PlayerPrefsX.SetBoolArray("star1", star1);
                PlayerPrefsX.SetBoolArray("star2", star2);
                PlayerPrefsX.SetBoolArray("star3", star3);
                PlayerPrefs.Save();
            }

        }
        if (_gameState == GameState.SniperMission)
        {
            if (PlayerPrefs.HasKey("star1sniper"))
            {
                star1 = PlayerPrefsX.GetBoolArray("star1sniper");
                star2 = PlayerPrefsX.GetBoolArray("star2sniper");
                star3 = PlayerPrefsX.GetBoolArray("star3sniper");
            }
            else
            {
                PlayerPrefsX.SetBoolArray("star1sniper", star1);
                PlayerPrefsX.SetBoolArray("star2sniper", star2);
                PlayerPrefsX.SetBoolArray("star3sniper", star3);
                PlayerPrefs.Save();
            }
        }

        if (_gameState == GameState.world4)
        {
            if (PlayerPrefs.HasKey("star1World4"))
            {
                star1 = PlayerPrefsX.GetBoolArray("star1World4");
                star2 = PlayerPrefsX.GetBoolArray("star2World4");
                star3 = PlayerPrefsX.GetBoolArray("star3World4");
            }
            else
            {
                PlayerPrefsX.SetBoolArray("star1World4", star1);
                PlayerPrefsX.SetBoolArray("star2World4", star2);
                PlayerPrefsX.SetBoolArray("star3World4", star3);
                PlayerPrefs.Save();
            }
        }
    }

    /// <summary>
    /// Counts missions whose first star is set, scanning from the end. The order of the scan does
    /// not matter, and a gap still counts each earned mission. Example: star1 = [true, false, true,
    /// false…] gives 2. It also sets currentMission and _selectedMission to that count.
    /// </summary>
    public static int getMissionProgress()
    {
        LoadSavedStars();
        int count = 0;
        int enemyCounter = star1.Length;
        while (enemyCounter > 0)
        {
            enemyCounter--;
            if (star1[enemyCounter]) count++;
        }
        currentMission = count;
        _selectedMission = count;
        return count;
    }

    /// <summary>
    /// Sums every set flag across all three arrays after reloading the current mode's stars.
    /// Example: mission 0 with three stars and mission 1 with one gives 4. The count is the same in
    /// every mode; the mode only decides which arrays were loaded. star2 and star3 must be at least
    /// as long as star1.
    /// </summary>
    public static int getStarsCount()
    {
        LoadSavedStars();
        int enemyCounter = star1.Length;
        int count = 0;

        if (_gameState == GameState.SniperMission)
        {

            while (enemyCounter > 0)
            {
                enemyCounter--;
                if (star1[enemyCounter]) count++;
                if (star2[enemyCounter]) count++;
                if (star3[enemyCounter]) count++;
            }
        }
        else
        {
            while (enemyCounter > 0)
            {
                enemyCounter--;
                if (star1[enemyCounter]) count++;
                if (star2[enemyCounter]) count++;
                if (star3[enemyCounter]) count++;
            }

        }
            return count;
    }

    /// <summary>
    /// Sets the in-memory progress to the last mission index without saving it. The next
    /// getMissionProgress call recomputes the value from the stars.
    /// </summary>
    void _unlockMissions(){
        Debug.Log("<b>UNLOCKING ALL MISSIONS</b>");
        missionProgress = SviLeveli.Length-1;
    }

    /// <summary>
    /// Compares now against "LastPlayDay" and bumps DaysPlayed when the rounded gap is not zero.
    /// Dates are stored with DateTime.ToString and parsed with Convert.ToDateTime, both in the
    /// current culture.
    /// </summary>
    void CalcDaysPlayed()
    {
        CurrentDay = System.DateTime.Now;
        if (PlayerPrefs.HasKey("LastPlayDay"))
        {
            DaysPlayed = PlayerPrefs.GetInt("DaysPlayed");
            lastPlayDate = System.Convert.ToDateTime(PlayerPrefs.GetString("LastPlayDay"));
            // Format "0" rounds to the nearest whole day. A gap of 0.4 days gives "0", so nothing
            // changes; 0.6 gives "1", and -0.6 gives "-1", and both count as a new day. Because
            // "LastPlayDay" is only rewritten here, gaps are measured from the last counted day.
            if (!(CurrentDay.Subtract(lastPlayDate).TotalDays.ToString("0").Equals("0")))
            {
                DaysPlayed++;
                PlayerPrefs.SetInt("DaysPlayed", DaysPlayed);
                PlayerPrefs.SetString("LastPlayDay", CurrentDay.ToString());
                dayHasPased = true;
                Debug.Log("dayHasPased");
            }
        }
        else
        {
            // First run: records both the last-play and install dates and flags a new day, with
            // DaysPlayed at 0.
            PlayerPrefs.SetString("LastPlayDay", CurrentDay.ToString());
            PlayerPrefs.SetString("InstallDay", CurrentDay.ToString());
            DaysPlayed = 0;
            dayHasPased = true;
        }
        Debug.Log(CurrentDay);
        Debug.Log(lastPlayDate);

        // Refreshes the menu only if the "ScreenPanels" object exists in the current scene.
        if (GameObject.Find("ScreenPanels"))
        {
            GameObject.Find("ScreenPanels").GetComponent<MenuControl>().SetupGo();
        }
    }

    /// <summary>
    /// Reads "InstallDay", which is written on the first run of CalcDaysPlayed, and computes the
    /// elapsed days into a local value.
    /// </summary>
    public static void CalcDaysInstalled()
    {
        CurrentDay = System.DateTime.Now;
        InstallDay = System.Convert.ToDateTime(PlayerPrefs.GetString("InstallDay"));

        TimeSpan elapsed = CurrentDay.Subtract(InstallDay);
        double differenceInDays = elapsed.TotalDays;
    }
	
	/// <summary>
	/// Records the first-initialisation date under "DateInitialized" only once, and overwrites
	/// "lastDate" with the current time on every call.
	/// </summary>
	void SetStartDate2(){
        Debug.LogError(" ne ovo");
		if (PlayerPrefs.HasKey("DateInitialized")){
			startDate=System.Convert.ToDateTime(PlayerPrefs.GetString("DateInitialized"));
			lastPlayDate= System.DateTime.Now;
			PlayerPrefs.SetString("lastDate",lastPlayDate.ToString());
		} else {
			startDate = System.DateTime.Now;
			PlayerPrefs.SetString("DateInitialized",startDate.ToString());
			lastPlayDate= System.DateTime.Now;
			PlayerPrefs.SetString("lastDate",lastPlayDate.ToString());
		}
	}	


    /// <summary>
    /// Static date fields shared by CalcDaysPlayed, CalcDaysInstalled and SetStartDate2.
    /// </summary>
    static System.DateTime CurrentDay;
    static System.DateTime InstallDay;
    static System.DateTime lastPlayDate;
    static System.DateTime startDate;
    static System.DateTime today;
}
