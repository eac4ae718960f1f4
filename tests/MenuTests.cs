/*
 * Drives the game's menu and saved progress the way a player would, checking the results through
 * the engine host. Each test starts with Game.Launch, which resets the game's statics and loads a
 * scene. It then presses named buttons through GameScenes.Press, advances frames or seconds with
 * EngineHost, and checks GamePrefs, GameSettings, PlayerPrefs and the live objects. Because a
 * relaunch resets the game's statics, any assert made after a second Launch checks what the save
 * kept rather than what was in memory. Most tests end with Game.NoExceptions, which fails on the
 * first logged exception.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 1 to 10: the menu and the player's progress, from the start's _MasterLevel scene,
/// tapped as a player would; then the rules these jobs rest on.</summary>
public class MenuTests
{
	/// <summary>
	/// GameObject.Find only returns active objects, so Assert.Null(Obj(...)) is how these tests
	/// check that a panel is hidden or was never created.
	/// </summary>
	static GameObject Obj(string name) { return GameObject.Find(name); }
	/// <summary>
	/// When the object is absent or inactive, Find returns null and the GetComponent call throws,
	/// so use Obj wherever absence is the expected outcome.
	/// </summary>
	static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
	/// <summary>
	/// Looked up on every read, so after a Launch it returns the MenuControl of the newly loaded
	/// scene, not one from a previous launch.
	/// </summary>
	static MenuControl Menu { get { return Get<MenuControl>("ScreenPanels"); } }
	/// <summary>
	/// The levelHolder on Canvas; tests call its SelectMapType to switch the game mode without
	/// going through the map buttons.
	/// </summary>
	static levelHolder Holder { get { return Get<levelHolder>("Canvas"); } }
	/// <summary>
	/// Takes a slash path such as MissionSelect/Title, which GameObject.Find resolves through the
	/// hierarchy.
	/// </summary>
	static string Text(string path) { return Get<Text>(path).text; }
	/// <summary>
	/// After each press it lets three frames pass, so handlers that finish on a later frame have
	/// run before the next press or assert. A name with no active button fails with that name in
	/// the message.
	/// </summary>
	static void Tap(params string[] names)
	{
		foreach (string n in names) { Assert.True(GameScenes.Press(n), "no active button " + n); EngineHost.RunFrames(3); }
	}
	/// <summary>
	/// Sends a pointer click straight to the widget's Selectable, for widgets the test holds by
	/// reference rather than by name. It then waits the same three frames as Tap.
	/// </summary>
	static void Click(Component widget)
	{
		((IPointerClickHandler)widget.GetComponent<Selectable>()).OnPointerClick(new PointerEventData(EventSystem.current));
		EngineHost.RunFrames(3);
	}
	/// <summary>
	/// Each call is one key press followed by exactly one frame, so a handler that reads the key in
	/// Update sees one back press.
	/// </summary>
	static void Escape() { EngineHost.PressKey(KeyCode.Escape); EngineHost.Frame(); }
	// A fresh save that has been written once: the first launch's daily reward cards closed (cash 100, gold 1).
	static void FreshSave()
	{
		Game.Launch(wipeSave: true);
		Tap("RewardClose");
	}
	static string[] Cards()
	{
		// Collects the active Desc labels in hierarchy order, so the array lines up with the cards
		// as shown. Hidden cards are skipped, which gives a shorter array for a reward with fewer
		// parts.
		return Obj("RewardPanel/Rewards").GetComponentsInChildren<Text>().Where(t => t.name == "Desc" && t.gameObject.activeInHierarchy).Select(t => t.text).ToArray();
	}

	// ---- one test per job ----

	[Fact]
	public void Job1_FirstLaunchWritesDefaults_LaterLaunchLoadsThem()
	{
		// A wiped save takes the first-start path, which logs its warning and writes the defaults
		// asserted here: speedStart 1, the name Autosave plus four digits, and 100-entry star
		// arrays.
		Game.Launch(wipeSave: true);
		Assert.Contains("Warning: <b> This is first start </b>", EngineHost.Log);
		Assert.Equal(1, PlayerPrefs.GetInt("speedStart"));
		// Kept so the relaunch can prove the autosave name was read from the save, not generated
		// again.
		string name = PlayerPrefs.GetString("autosaveName");
		Assert.Matches("^Autosave\\d{4}$", name);
		Assert.Equal(100, PlayerPrefsX.GetBoolArray("star1World4").Length);
		Assert.True(GamePrefs.tutorialMode);
		// Closing the cards here writes the save before the owned-weapons list and first weapon
		// slot are overwritten below.
		Tap("RewardClose");
		// A save whose owned list lacks the default weapon, with weapon 5 as the first weapon.
		PlayerPrefsX.SetBoolArray("OwnedWeapons", new bool[30]); PlayerPrefs.SetInt("currentWeapon1", 5); PlayerPrefs.Save();

		// The relaunch must own weapon 2 again even though the stored list was all false, while
		// keeping 5 as the first weapon.
		Game.Launch();
		Assert.True(GamePrefs.OwnedWeapons[2]);
		Assert.Equal(5, GamePrefs.currentWeaponList);
		Assert.Contains("Player prefs loaded! Second start", EngineHost.Log);
		Assert.DoesNotContain("Warning: <b> This is first start </b>", EngineHost.Log);
		Assert.Equal(name, GamePrefs.autosaveName);
		// Gold 1 and money 100 are the first launch's payout as saved. A later launch turns
		// tutorial mode off, and on the same day the day count stays 0.
		Assert.Equal(1, GamePrefs.gold);
		Assert.Equal(100, GamePrefs.money);
		Assert.False(GamePrefs.tutorialMode);
		Assert.Equal(0, GamePrefs.DaysPlayed);
		Game.NoExceptions();
	}

	[Fact]
	public void Job2_SameDayLaunchOpensTheMap_BackOpensTheExitDialog_ExitSavesAndQuits()
	{
		// FreshSave followed by a same-day Launch offers no daily reward, so the map opens at once
		// and no LoyaltyReward object is active.
		FreshSave();
		Game.Launch();
		Assert.True(Obj("MapSelect").activeSelf);
		Assert.Null(Obj("LoyaltyReward"));
		Escape();
		Assert.NotNull(Obj("ExitDialog"));
		Tap("ExitNo", "SettingsButton", "Sound", "SettingsClose");   // the sound setting is not written to disk by itself
		Escape();
		// Confirming exit shows the pause button and requests quit only after a delay. Quit is not
		// requested at 3.5 s but is by 4.5 s, so the delay falls between the two.
		Tap("ExitYes");
		Assert.True(Obj("PauseButton").activeSelf);
		EngineHost.RunSeconds(3.5f);
		Assert.False(EngineHost.QuitRequested);
		EngineHost.RunSeconds(1f);
		Assert.True(EngineHost.QuitRequested);
		// The sound toggled off earlier is off again after the relaunch, so the exit path saved
		// it.
		Game.Launch();
		Assert.False(GameSettings.inGameSound);
		Game.NoExceptions();
	}

	[Fact]
	public void Job3_WorldSelectShowsTheMissionsAndTheSelectedMissionsGoals()
	{
		FreshSave();
		// The first map button opens mission select for the standard mode.
		Tap("MapButton0");
		Assert.True(Obj("MissionSelect").activeSelf);
		// Content holds one button per mission plus one other child, so childCount minus one must
		// equal MissionsMax.
		Assert.Equal(GamePrefs.MissionsMax, Obj("Content").transform.childCount - 1);
		// On a fresh save only mission 0 is open: its counter reads Tutorial, its Bliss marker
		// shows, and Level1 cannot be pressed.
		Assert.Equal("Tutorial", Text("Level0/Counter"));
		Assert.True(Obj("Level0/Bliss").activeSelf);
		Assert.False(Get<Button>("Level1").interactable);
		Assert.Equal("Tutorial", Text("MissionSelect/Title"));
		Assert.Equal("Finish with more than 50% health", Text("MissionSelect/Goal2"));
		Assert.Equal("Aim for at least 2 headshots", Text("MissionSelect/Goal3"));
		// The tutorial's first reward at the default multiplier; with multiplier 2 the
		// SelectedMission test expects $80 instead.
		Assert.Equal("Reward: 2 gold , $40", Text("MissionSelect/Reward1"));
		Assert.True(Obj("EquipButton").activeSelf);
		Assert.NotNull(Obj("Canvas/FadeIn(Clone)"));
		Tap("ControlsJoystick");
		Assert.Equal(GameSettings.GameControlls.joystickMobile, GameSettings._GameControlls);
		Game.NoExceptions();
	}

	[Fact]
	public void Job4_PlayLoadsTheMissionAndLoadMasterReturnsToTheMenu()
	{
		FreshSave();
		// Held so the asserts can show the same _GamePrefs object survives both scene loads and is
		// never duplicated.
		GameObject prefs = Obj("_GamePrefs");
		Tap("MapButton0", "EquipButton", "PlayButton");
		Assert.Equal("StandardBackground", Get<Image>("LoadingScreen/Background").sprite.name);
		Assert.Equal("Aim for the head.", Text("LoadingScreen/Tip"));
		// The player-stats analytics line is matched as an exact prefix, so any change to its text
		// or field order fails here.
		Assert.Contains("Analytics event: PlyStat!!total_gold***_001!!total_money1000***_0!!total_stars***_000!!ply_level***_000!!GameServiceLogin***_False!!VerzijaBazeNivoa***_", EngineHost.Log);
		// Nine seconds covers the loading screen and the mission scene, after which the waypoints,
		// player and mission prefab exist.
		EngineHost.RunSeconds(9f);
		Assert.NotNull(Obj("WayPoints"));
		Assert.NotNull(Obj("FPS Player"));
		Assert.NotNull(Obj("Mission0(Clone)"));
		Assert.Same(prefs, Obj("_GamePrefs"));

		// LoadMaster goes back to the menu scene. With no failed mission the score panel opens,
		// and exactly one GamePrefs remains: the object held above.
		prefs.GetComponent<ScreenManager>().LoadMaster();
		EngineHost.RunSeconds(1f);
		Assert.Null(Obj("FPS Player"));
		Assert.True(Obj("MissionScore").activeSelf);
		Assert.Single(UnityEngine.Object.FindObjectsOfType<GamePrefs>());
		Assert.Same(prefs, Obj("_GamePrefs"));
		Assert.Contains(EngineHost.Log, l => l.StartsWith("Analytics event: LevelStart!!level***A_000!!gunSlot1***_A_000_Weapon0!!gunSlot2***_A_000_Weapon0"));
		Game.NoExceptions();
	}

	[Fact]
	public void Job5_MusicFollowsTheMenu_AndMenuSoundsPlay()
	{
		// On a first launch the reward cards are up and the Reward clip plays. On a same-day
		// relaunch the Menu clip plays instead.
		Game.Launch(wipeSave: true);
		AudioSource music = Get<AudioSource>("musicManager");
		Assert.Equal("Reward", music.clip.name);
		Assert.True(music.isPlaying);
		Tap("RewardClose");
		Game.Launch();
		music = Get<AudioSource>("musicManager");
		Assert.Equal("Menu", music.clip.name);
		Assert.True(music.isPlaying);
		musicManager manager = Get<musicManager>("musicManager");
		manager.beatPlay = true;  // the menu track plays to its end (1 s), then the next one loops
		// Type 2 selects the Reward clip. With beatPlay set, the switch shows by 1.5 s and the
		// clip is still playing 2 s later.
		manager.ChangeMusic(2);
		EngineHost.RunSeconds(1.5f);
		Assert.Equal("Reward", music.clip.name);
		EngineHost.RunSeconds(2f);
		Assert.True(music.isPlaying);
		manager.beatPlay = false;
		// The menu audio singleton plays its select and switch sounds on separate sources under
		// AudioMenu, so both can be playing at once.
		_audioMenu.myAudiomenu.SelectPlay();
		_audioMenu.myAudiomenu.inventoryPlay();
		Assert.True(Get<AudioSource>("AudioMenu/Select").isPlaying);
		Assert.True(Get<AudioSource>("AudioMenu/Switch").isPlaying);
		// Starting a mission stops the menu music within Tap's three frames.
		Tap("MapButton0", "EquipButton", "PlayButton");
		Assert.False(music.isPlaying);
		Game.NoExceptions();
	}

	[Fact]
	public void Job6_SettingsAreSavedAndReadBackOnTheNextLaunch()
	{
		FreshSave();
		// A fresh save opens settings with music on and graphics level 0.
		Tap("SettingsButton");
		Assert.True(Get<Toggle>("Music").isOn);
		Assert.True(Get<Toggle>("Graphics0").isOn);
		// Turning Music off stops playback immediately, and the values chosen here reach the next
		// launch after SettingsClose.
		Tap("Music", "Sound", "Graphics2");
		Assert.False(Get<AudioSource>("musicManager").isPlaying);
		Tap("SettingsClose");
		Game.Launch();
		Assert.False(GameSettings.inGameMusic);
		Assert.False(GameSettings.inGameSound);
		// With sound off, the mixer snapshot after the relaunch is Mute.
		Assert.Equal("Mute", Get<musicManager>("musicManager").defaultSound.currentSnapshot.name);
		Assert.Equal(2, GameSettings.graphicsQ);
		Assert.False(Get<AudioSource>("musicManager").isPlaying);
		Tap("SettingsButton");
		Assert.False(Get<Toggle>("Music").isOn);
		Assert.False(Get<Toggle>("Sound").isOn);
		Assert.True(Get<Toggle>("Graphics2").isOn);
		Game.NoExceptions();
	}

	[Fact]
	public void Job7_DailyRewardAndVideoRewardPayWhenTheirCardsClose()
	{
		FreshSave();
		Assert.Equal(new[] { 100, 1 }, new[] { GamePrefs.money, GamePrefs.gold });
		// Dating LastPlayDay to yesterday makes the next launch a new day, so DaysPlayed goes from
		// 0 to 1 and the Day 1 reward is offered.
		PlayerPrefs.SetString("LastPlayDay", DateTime.Now.AddDays(-1).ToString());
		PlayerPrefs.Save();
		Game.Launch();
		Assert.Equal(1, GamePrefs.DaysPlayed);
		Assert.Equal("Day 1 reward", Text("RewardStatus"));
		// Day 1 pays 100 × (1 + 1) = 200 cash, 2 gold and one item 5. Closing the cards gives 100
		// + 200 = 300 cash, 1 + 2 = 3 gold and item 5 count 1.
		Assert.Equal(new[] { "You recived 200 cash", "You recived 2 gold", "1 x" }, Cards());
		Tap("RewardClose");
		Assert.Equal(new[] { 300, 3, 1 }, new[] { GamePrefs.money, GamePrefs.gold, GamePrefs.InventoryList[5] });

		// Once a video is marked ready, the reward button appears within two seconds; the single
		// analytics event shows it was offered only once.
		androidCall.imaRewardVideo = true;
		EngineHost.RunSeconds(2f);
		Assert.Equal("watch 5 more times to get 2 gold", Text("VideoRewardCount"));
		Assert.Single(EngineHost.Log, "Analytics event: RewardDugmePrikazano!!pozicija***main");
		// The video reward pays when its card closes: 300 + 1 = 301 cash and 3 + 1 = 4 gold.
		Tap("VideoRewardButton");
		Assert.Equal("Video reward", Text("RewardStatus"));
		Tap("RewardClose");
		Assert.Equal(new[] { 301, 4 }, new[] { GamePrefs.money, GamePrefs.gold });
		// Money, gold and item 5 are unchanged after the relaunch, so both payouts were saved.
		Game.Launch();
		Assert.Equal(new[] { 301, 4, 1 }, new[] { GamePrefs.money, GamePrefs.gold, GamePrefs.InventoryList[5] });
		Game.NoExceptions();
	}

	[Fact]
	public void Job8_SignInShowsTheStatus_ACompletedAchievementsRewardIsCollectedOnce()
	{
		const string id = "CgkIj6mIzY4MEAIQAg"; // money 20000, gold 30
		// Starts signed out; the finally signs out again so later tests begin from the same state.
		Social.localUser.SetAuthenticated(false);
		try
		{
			FreshSave();
			EngineHost.RunSeconds(2f);
			Assert.Equal("Signed out", Text("LoginStatus"));
			Assert.True(Obj("LoginAltText").activeSelf);
			Tap("AchButton");
			Assert.Equal("Sign in to see achievement", Text("Achievements/Title"));
			// Signing in shows Signed in after two seconds, disables the login button, and brings
			// up the Google panel and quests.
			Tap("AchClose", "LoginButton");
			EngineHost.RunSeconds(2f);
			Assert.Equal("Signed in", Text("LoginStatus"));
			Assert.False(Get<Button>("LoginButton").interactable);
			Assert.NotNull(Obj("GooglePanel"));
			Assert.NotNull(Obj("Quests"));
			// A report of 100% completes the achievement. After the relaunch it counts as new
			// until the achievements panel has been opened.
			GPGinit.ReportAchivement(100f, id);

			Game.Launch();
			EngineHost.RunSeconds(2f);
			Assert.True(LoadGPGachivements.CheckForNewAchivements() > 0);
			Tap("AchButton");
			EngineHost.RunSeconds(1f);
			Assert.Equal(0, LoadGPGachivements.CheckForNewAchivements());
			GPGtrophy row = UnityEngine.Object.FindObjectsOfType<GPGtrophy>().Single(t => t.AchId == id);
			// Clicking the completed row opens the reward cards titled with its id. Closing them
			// pays 100 + 20000 = 20100 money and 1 + 30 = 31 gold.
			Click(row);
			Assert.Equal(id, Text("RewardStatus"));
			Tap("RewardClose");
			Assert.Equal(new[] { 20100, 31 }, new[] { GamePrefs.money, GamePrefs.gold });
			// A second click opens no reward panel, and after another relaunch neither does a
			// click, with money and gold unchanged. So the collected mark is saved, not just held
			// in memory.
			Click(row);
			Assert.Null(Obj("RewardPanel"));
			Game.Launch();
			Tap("AchButton");
			EngineHost.RunSeconds(1f);
			Click(UnityEngine.Object.FindObjectsOfType<GPGtrophy>().Single(t => t.AchId == id));
			Assert.Null(Obj("RewardPanel"));
			Assert.Equal(new[] { 20100, 31 }, new[] { GamePrefs.money, GamePrefs.gold });
			Game.NoExceptions();
		}
		finally { Social.localUser.SetAuthenticated(false); }
	}

	[Fact]
	public void Job9_TheStoreAnswersUnpaid_AnApprovedPurchaseGrantsItsPack()
	{
		FreshSave();
		// Opening the store initialises purchasing, which logs OnInitialized: PASS.
		Tap("StoreButton");
		Assert.Contains("OnInitialized: PASS", EngineHost.Log);
		// With ApprovePurchases off, the purchase is answered as cancelled: the error panel shows
		// the cancel text, an ad event is logged, and gold stays 1.
		Tap("BuyGold20");
		Assert.Equal("Purchase has been cancelled. No charges were made.", Text("PurchaseError/ErrorText"));
		Assert.Contains("Ad event: ProcessPurchaseCanceled", EngineHost.Log);
		Assert.Equal(1, GamePrefs.gold);
		Tap("ErrorClose");
		try
		{
			// ApprovePurchases is static, so the finally clears it even if Tap fails, leaving
			// later tests with unpaid purchases.
			StandardPurchasingModule.ApprovePurchases = true;
			Tap("BuyGold20");
		}
		finally { StandardPurchasingModule.ApprovePurchases = false; }
		Assert.Null(Obj("PurchaseError"));
		// 1 + 20 = 21, and the relaunch shows the grant was saved.
		Assert.Equal(21, GamePrefs.gold);
		Game.Launch();
		Assert.Equal(21, GamePrefs.gold);
		Game.NoExceptions();
	}

	[Theory]
	[InlineData(true, "MissionFail")]
	[InlineData(false, "MissionScore")]
	public void Job10_TheResultScreenShowsAfterAMission_TheFailScreenSavesCurrenciesWhenClosed(bool failed, string panel)
	{
		FreshSave();
		// The flags and currencies are changed in memory only, so the save shows afterwards
		// exactly what the result screen wrote.
		GamePrefs.lastMissionFailed = failed;
		GamePrefs.gold = 9; GamePrefs.money = 900; GamePrefs.experience = 90;
		Obj("_GamePrefs").GetComponent<ScreenManager>().LoadMaster();
		EngineHost.RunSeconds(1f);
		Assert.True(Obj(panel).activeSelf);
		Tap(panel + "OK");
		Assert.True(Obj("MapSelect").activeSelf);
		// Only the fail screen writes 9, 900 and 90 when closed. After the score screen the save
		// still holds the fresh save's 1 gold, 100 money and 0 experience.
		Assert.Equal(failed ? new[] { 9, 900, 90 } : new[] { 1, 100, 0 }, new[] { PlayerPrefs.GetInt("gold"), PlayerPrefs.GetInt("money"), PlayerPrefs.GetInt("experience") });
		Game.NoExceptions();
	}

	// ---- the rules the jobs rest on ----

	static GameObject Panel(string name) { return Holder.transform.Find(name).gameObject; }
	static AudioSource Music { get { return Get<AudioSource>("musicManager"); } }

	[Fact]
	public void Stars_AreKeptPerMode_AndAnOldSavesStarsMigrate()
	{
		FreshSave();
		// SelectMapType chooses the mode whose star keys SetStars(mission, s1, s2, s3) writes to.
		Holder.SelectMapType(1);
		GamePrefs.SetStars(4, true, true, true);
		GamePrefs.SetStars(5, true, false, false);
		Holder.SelectMapType(3);
		GamePrefs.SetStars(0, true, false, false);
		Holder.SelectMapType(0);
		Assert.Equal(new[] { 0, 0 }, new[] { GamePrefs.missionProgress, GamePrefs.getStarsCount() });
		Holder.SelectMapType(1);
		// In mode 1, missions 4 and 5 hold 3 + 1 = 4 stars. Progress is 2 here, the number of
		// starred missions, and the current mission follows it.
		Assert.Equal(new[] { 2, 4, 2 }, new[] { GamePrefs.missionProgress, GamePrefs.getStarsCount(), GamePrefs.currentMission });
		// Modes 9 and 2 both leave the state at world4, which holds the one star mode 3 wrote for
		// mission 0, so progress and count are both 1.
		Holder.SelectMapType(9);
		Assert.Equal(GamePrefs.GameState.world4, GamePrefs._gameState);
		Holder.SelectMapType(2);
		Assert.Equal(GamePrefs.GameState.world4, GamePrefs._gameState);
		Assert.Equal(new[] { 1, 1 }, new[] { GamePrefs.missionProgress, GamePrefs.getStarsCount() });

		// A save from before the per-mode keys: stars only under "star1".."star3".
		bool[] old1 = new bool[100], old2 = new bool[100];
		// Missions 0, 1 and 2 have star 1 and mission 1 has star 2: three missions and 3 + 1 = 4
		// stars, as asserted after the relaunch.
		old1[0] = old1[1] = old1[2] = old2[1] = true;
		// The per-mode keys are removed so that only the old star1 to star3 keys remain. The
		// relaunch copies them into the standard keys, leaves sniper empty and keeps the World4
		// stars.
		foreach (string mode in new[] { "standard", "sniper" })
			for (int i = 1; i <= 3; i++) PlayerPrefs.DeleteKey("star" + i + mode);
		PlayerPrefsX.SetBoolArray("star1", old1);
		PlayerPrefsX.SetBoolArray("star2", old2);
		PlayerPrefsX.SetBoolArray("star3", new bool[100]);
		PlayerPrefs.Save();
		Game.Launch();
		Assert.Equal(old1, PlayerPrefsX.GetBoolArray("star1standard"));
		Assert.Equal(old2, PlayerPrefsX.GetBoolArray("star2standard"));
		Assert.Equal(new bool[100], PlayerPrefsX.GetBoolArray("star1sniper"));
		Assert.True(PlayerPrefsX.GetBoolArray("star1World4")[0]);
		Assert.Equal(new[] { 3, 4 }, new[] { GamePrefs.missionProgress, GamePrefs.getStarsCount() });
		Game.NoExceptions();
	}

	/// <summary>
	/// Each case gives the days since the last play, the saved count and the expected count. Here 0
	/// and 0.4 days count as the same day, while 0.6 and 2.0 count as a new day.
	/// </summary>
	[Theory]
	[InlineData(0.0, 3, 3)]
	[InlineData(0.4, 3, 3)]
	[InlineData(0.6, 3, 4)]
	[InlineData(2.0, 9, 10)]   // past the 7-day table: a random day 1 to 5
	public void DaysPlayed_CountLaunchesOnDifferentDays_ANewDayOffersTheDailyRewardOnce(double daysAgo, int before, int after)
	{
		FreshSave();
		string last = DateTime.Now.AddDays(-daysAgo).ToString();
		PlayerPrefs.SetInt("DaysPlayed", before);
		PlayerPrefs.SetString("LastPlayDay", last);
		PlayerPrefs.Save();
		Game.Launch();
		// A reward is expected exactly when the count changes. In that case LastPlayDay is
		// rewritten, the Reward track plays and the reward panel is open; dayHasPased is already
		// cleared either way.
		bool reward = after != before;
		Assert.Equal(after, GamePrefs.DaysPlayed);
		Assert.Equal(reward, PlayerPrefs.GetString("LastPlayDay") != last);
		Assert.False(GamePrefs.dayHasPased);
		Assert.Equal(reward ? "Reward" : "Menu", Music.clip.name);
		Assert.Equal(reward, Obj("RewardPanel") != null);
		if (!reward) return;
		// Below day 7 the reward day equals the count. From 7 on it is drawn from 1 to 5: count 10
		// gives a day in 1..5, while the status still reads Day 10.
		int day = Menu.LoyaltyReward.GetComponent<LoyaltyReward>().CurrentDay;
		Assert.InRange(day, after < 7 ? after : 1, after < 7 ? after : 5);
		Assert.Equal("Day " + after + " reward", Text("RewardStatus"));
		// The first card pays 100 × (day + 1), so day 3 gives 400 cash.
		Assert.Equal("You recived " + 100 * (day + 1) + " cash", Cards()[0]);
		Game.NoExceptions();
	}

	[Fact]
	public void Escape_ClosesTheTopOverlayInOrder_ThenGoesBack_AndIsIgnoredWhilePaused()
	{
		FreshSave();
		MenuControl m = Menu;
		// Listed in the order Escape closes them, from first to last.
		GameObject[] overlays = { m.RateUs, m.moneyPanel, m.goldPanel, m.specialOfferPanel, m.achPanel, m.storePanel, m.settingsPanel };
		foreach (GameObject o in overlays) o.SetActive(true);
		for (int i = 0; i < overlays.Length; i++)
		{
			Escape();
			// After press i, exactly the overlays with index above i are still open. After the
			// first press only RateUs is closed.
			Assert.Equal(overlays.Select((o, k) => k > i).ToArray(), overlays.Select(o => o.activeSelf).ToArray());
		}
		// With every overlay closed, the next press on the map opens the exit dialog.
		Assert.False(m.exitDialog.activeSelf);
		Escape();
		Assert.True(m.exitDialog.activeSelf);
		m.RateUs.SetActive(true);
		Escape();   // the exit dialog comes first: back closes it over the map
		Assert.True(m.RateUs.activeSelf && !m.exitDialog.activeSelf && m.mapSelect.activeSelf);
		// The first press closes RateUs and the second reopens the exit dialog.
		Escape(); Escape();
		Assert.True(m.exitDialog.activeSelf);
		m.RateUs.SetActive(true);

		// ExitYes pauses the game, and while paused Escape changes nothing, so RateUs stays open.
		Tap("ExitYes");
		Assert.True(MenuControl.pause);
		Escape();
		Assert.True(m.RateUs.activeSelf);
		// PauseButton ends the pause after between 2.9 and 3.1 seconds, then hides itself.
		Tap("PauseButton");
		EngineHost.RunSeconds(2.9f);
		Assert.True(MenuControl.pause);
		EngineHost.RunSeconds(0.2f);
		Assert.False(MenuControl.pause);
		Assert.False(m.PauseButton.activeSelf);
		Game.NoExceptions();
	}

	/// <summary>
	/// open lists the panels shown before the back press, shown those expected active after it, and
	/// hidden those expected inactive. Panels listed as hidden are switched on first, so the press
	/// itself must close each of them.
	/// </summary>
	[Theory]
	[InlineData("MapSelect", "ExitDialog", "MenuHUD")]
	[InlineData("MapSelect MainMenu", "MapSelect", "MainMenu MenuHUD")]
	[InlineData("MapSelect MissionSelect", "MenuHUD MainMenu", "")]
	[InlineData("MissionSelect Armory", "MissionSelect", "")]
	[InlineData("MapSelect", "MapSelect", "ExitDialog MainMenu MenuHUD")]  // the exit dialog over the map closes
	public void BackButton_GoesBackFromTheLastOpenPanelInItsOrder(string open, string shown, string hidden)
	{
		FreshSave();
		// All six panels are switched off first, so each case starts only from its own set.
		foreach (string n in new[] { "MapSelect", "MainMenu", "MissionSelect", "Armory", "ExitDialog", "MenuHUD" }) Panel(n).SetActive(false);
		foreach (string n in (open + " " + hidden).Split(' ', StringSplitOptions.RemoveEmptyEntries)) Panel(n).SetActive(true);
		Menu.backbutton();
		foreach (string n in shown.Split(' ')) Assert.True(Panel(n).activeSelf, n);
		foreach (string n in hidden.Split(' ', StringSplitOptions.RemoveEmptyEntries)) Assert.False(Panel(n).activeSelf, n);
		Game.NoExceptions();
	}

	[Fact]
	public void LevelButtons_ShowFinishedNextAndLockedMissions_WithStarsPortraitsAndSelection()
	{
		FreshSave();
		// Missions 0 to 3 are starred, so after the relaunch progress and the current mission are
		// both 4: mission 4 is next and mission 5 is locked.
		GamePrefs.SetStars(0, true, true, false);
		GamePrefs.SetStars(1, true, false, true);
		GamePrefs.SetStars(2, true, false, false);
		GamePrefs.SetStars(3, true, false, false);
		Game.Launch();
		Tap("MapButton0");
		Assert.Equal(new[] { 4, 4 }, new[] { GamePrefs.missionProgress, GamePrefs.currentMission });
		Color y = Color.yellow, g = Color.gray;
		// Yellow marks an earned star and gray a missing one: mission 0 has stars 1 and 2, mission
		// 1 has stars 1 and 3.
		Assert.Equal(new[] { y, y, g, y, g, y }, new[] { "Level0/Star1", "Level0/Star2", "Level0/Star3", "Level1/Star1", "Level1/Star2", "Level1/Star3" }.Select(n => Get<Image>(n).color).ToArray());
		Assert.Equal(new[] { "Finished", "Next", "Locked" }, new[] { "Level3", "Level4", "Level5" }.Select(n => Get<Image>(n).sprite.name).ToArray());
		// The counter reads Tutorial for mission 0, the mission number for the others, and is
		// empty when locked.
		Assert.Equal(new[] { "Tutorial", "3", "4", "" }, new[] { "Level0", "Level3", "Level4", "Level5" }.Select(n => Text(n + "/Counter")).ToArray());
		Assert.True(Obj("Level4/Bliss").activeSelf && Obj("Level4/Selected").activeSelf);
		Assert.False(Get<Button>("Level5").interactable || Get<Image>("Level5/Star1").enabled);
		Assert.Equal("Zombie1", Get<Image>("Level3/Portrait").sprite.name);
		Assert.Equal("Unknown", Get<Image>("Level7/Portrait").sprite.name);
		Assert.True(Obj("Level11/Frame").activeSelf);
		Assert.Null(Obj("Level15/Frame"));
		Assert.Equal("Level | 4", Text("MissionSelect/Title"));

		// Placing Level1 at x 300 and tapping it scrolls Content to -300, the negative of the
		// button's x. The selection then moves to mission 1 in memory and in the save.
		Obj("Level1").transform.localPosition = new Vector3(300f, 0f, 0f);
		Tap("Level1");
		Assert.Equal(-300f, Obj("Content").transform.localPosition.x);
		Assert.Equal(new[] { 1, 1, 1 }, new[] { GamePrefs.currentMission, GamePrefs._selectedMission, PlayerPrefs.GetInt("currentMission") });
		Assert.True(Obj("Level1/Selected").activeSelf);
		Assert.Null(Obj("Level4/Selected"));
		Game.NoExceptions();
	}

	/// <summary>
	/// Modes 1 and 3 give the same goal texts at mission 3 and differ only in the title.
	/// </summary>
	[Theory]
	[InlineData(0, 0, "Tutorial", "Finish with more than 50% health", "Aim for at least 2 headshots")]
	[InlineData(0, 1, "Level | 1", "Finish with more than 50% health", "Precission over 40 %")]
	[InlineData(1, 3, "Sniper mission | 3", "Precission over  70% ", "Aim for at least 4 headshots")]
	[InlineData(3, 3, "Drone mission | 3", "Precission over  70% ", "Aim for at least 4 headshots")]
	public void SelectedMission_ShowsTheModesGoals_AndRewardsGrownByTheMoneyMultiplier(int map, int mission, string title, string goal2, string goal3)
	{
		FreshSave();
		Holder.SelectMapType(map);
		// Only star 2 is set, so goal 2 reads Completed! while goals 1 and 3 still show their
		// rewards.
		GamePrefs.SetStars(mission, false, true, false);
		// With multiplier 2 the tutorial's $40 becomes $80, and goal 3 shows $200.
		GamePrefs.moneyMultiplyer = 2;
		GamePrefs.currentMission = mission;
		// Reactivating the panel makes it show the mode, mission and multiplier set above, which
		// the asserts below rely on.
		Panel("MissionSelect").SetActive(false);
		Panel("MissionSelect").SetActive(true);
		Assert.Equal(new[] { title, goal2, goal3 }, new[] { "Title", "Goal2", "Goal3" }.Select(n => Text("MissionSelect/" + n)).ToArray());
		// Trailing spaces are trimmed on both sides, because the reward texts end in differing
		// spaces.
		Assert.Equal(new[] { "Reward: 2 gold , $80", "Completed!", "Reward: $200 " }.Select(t => t.TrimEnd()),
			new[] { "Reward1", "Reward2", "Reward3" }.Select(n => Text("MissionSelect/" + n).TrimEnd()));
		Assert.True(Obj("EquipButton").activeSelf);
		Assert.Null(Obj("StartButton"));
		Game.NoExceptions();
	}

	/// <summary>
	/// The cases fit (n - 1) % 10 + 1: mission 10 stays 10, 11 gives 1, 22 gives 2, and sniper
	/// mission 12 gives SniperMission2.
	/// </summary>
	[Theory]
	[InlineData(0, 10, "CityHuge", "Mission10")]
	[InlineData(0, 11, "CityHuge", "Mission1")]    // past totalMissions (10) the index wraps to 1
	[InlineData(0, 22, "CityHuge", "Mission2")]
	[InlineData(1, 12, "CityHuge", "SniperMission2")]
	[InlineData(3, 3, "CityHuge", "DroneMission3")]
	[InlineData(4, 5, "TESTRANGE", "TestMission")]
	public void StartLoading_LoadsTheModesMissionByWrappedIndex_OnceWhileLoading(int map, int mission, string scene, string prefab)
	{
		FreshSave();
		Holder.SelectMapType(map);
		GamePrefs.currentMission = mission;
		ScreenManager sm = Obj("_GamePrefs").GetComponent<ScreenManager>();
		// The second call comes while loading is already under way and is ignored, so exactly one
		// WaveManager exists afterwards.
		sm.StartLoading(scene);
		sm.StartLoading(scene);
		EngineHost.Frame();
		Assert.Equal(map == 0 ? "StandardBackground" : "Background", Get<Image>("LoadingScreen/Background").sprite.name);
		EngineHost.RunSeconds(9f);
		// TESTRANGE has 2 waypoints and CityHuge has 4, which shows which scene was loaded.
		Assert.Equal(scene == "TESTRANGE" ? 2 : 4, Obj("WayPoints").transform.childCount);
		Assert.NotNull(Obj("FPS Player"));
		Assert.Equal(prefab + "(Clone)", Assert.Single(UnityEngine.Object.FindObjectsOfType<WaveManager>()).name);
		// The current mission keeps its unwrapped number, except in mode 4, which sets it to 0.
		Assert.Equal(map == 4 ? 0 : mission, GamePrefs.currentMission);
		Game.NoExceptions();
	}

	/// <summary>
	/// Type 3 picks a fight track by mode and mission: in mode 3, mission 2 gives FightDrone, 4
	/// gives FightSniper and 7 gives Fight. Types 4, 5 and 1 give Complete, Failed and Menu. Type 0
	/// stops playback and keeps the previous clip.
	/// </summary>
	[Theory]
	[InlineData(3, 2, 3, "FightDrone")]
	[InlineData(3, 4, 3, "FightSniper")]
	[InlineData(3, 7, 3, "Fight")]
	[InlineData(1, 0, 3, "FightSniper")]
	[InlineData(4, 0, 3, "Fight")]
	[InlineData(0, 0, 4, "Complete")]
	[InlineData(0, 0, 5, "Failed")]
	[InlineData(0, 0, 1, "Menu")]
	[InlineData(0, 0, 0, null)]
	public void ChangeMusic_PicksTheClipByTypeModeAndMission_MusicOffOnlyStops(int map, int mission, int type, string clip)
	{
		FreshSave();
		Holder.SelectMapType(map);
		GamePrefs.currentMission = mission;
		musicManager mm = Get<musicManager>("musicManager");
		// Playing type 2 first loads Reward, so a type that leaves the clip alone shows Reward as
		// the clip.
		mm.ChangeMusic(2);
		mm.ChangeMusic(type);
		Assert.Equal(clip != null, Music.isPlaying);
		Assert.Equal(clip ?? "Reward", Music.clip.name);
		// With music off, ChangeMusic only stops playback and leaves the clip as it was.
		GameSettings.inGameMusic = false;
		mm.ChangeMusic(2);
		Assert.False(Music.isPlaying);
		Assert.Equal(clip ?? "Reward", Music.clip.name);
		Game.NoExceptions();
	}

	[Theory]
	[InlineData("CgkIj6mIzY4MEAIQAQ", 0, 0, 2, 2, 0)]   // items 1 and 5, two of each
	[InlineData("CgkIj6mIzY4MEAIQCQ", 0, 10, 0, 0, 1000)]
	[InlineData("CgkIj6mIzY4MEAIQHA", 50000, 100, 0, 0, 0)]
	[InlineData("unknown", 0, 0, 0, 0, 0)]
	public void AchievementRewards_PayTheirAmountsThroughTheRewardCards(string id, int money, int gold, int item1, int item5, int item7)
	{
		FreshSave();
		LoadGPGachivements la = Panel("Achievements").GetComponent<LoadGPGachivements>();
		// oneTime is called before PrepareRewardPanel builds the cards for the id; the reward is
		// paid when those cards are closed.
		la.oneTime();
		int[] before = { GamePrefs.money, GamePrefs.gold };
		la.PrepareRewardPanel(id);
		Tap("RewardClose");
		// Item counts are compared as absolute values, which assumes a fresh save holds none of
		// items 1, 5 or 7. Money and gold are compared as gains.
		Assert.Equal(new[] { before[0] + money, before[1] + gold, item1, item5, item7 },
			new[] { GamePrefs.money, GamePrefs.gold, GamePrefs.InventoryList[1], GamePrefs.InventoryList[5], GamePrefs.InventoryList[7] });
		Game.NoExceptions();
	}

	[Fact]
	public void Store_EachButtonBuysItsPack_PermanentPacksAreKept()
	{
		FreshSave();
		Tap("StoreButton");
		int gold = GamePrefs.gold, money = GamePrefs.money;
		try
		{
			StandardPurchasingModule.ApprovePurchases = true;
			// All six gold packs total 1 + 20 + 120 + 350 + 650 + 2200 + 10000 = 13341 gold. The
			// money packs bring money to 100 + 1334000 = 1334100.
			foreach (int q in new[] { 20, 120, 350, 650, 2200, 10000 }) { Tap("BuyGold" + q); Assert.Equal(gold += q, GamePrefs.gold); }
			foreach (int q in new[] { 2000, 12000, 35000, 65000, 220000, 1000000 }) { Tap("BuyMoney" + q); Assert.Equal(money += q, GamePrefs.money); }
			// Pack 2 alone sets the money multiplier to 2. After all seven are bought, the
			// relaunch reads adverts 1, both multipliers 3 and both unlock flags 1.
			Tap("BuyPermanent2");
			Assert.Equal(2, GamePrefs.moneyMultiplyer);
			for (int i = 1; i <= 7; i++) Tap("BuyPermanent" + i);
		}
		finally { StandardPurchasingModule.ApprovePurchases = false; }
		Game.Launch();
		Assert.Equal(new[] { gold, money, 1, 3, 3, 1, 1 }, new[] { GamePrefs.gold, GamePrefs.money, GamePrefs.adverts, GamePrefs.moneyMultiplyer,
			GamePrefs.goldMultiplyer, GamePrefs.unlockedGoldOnly, GamePrefs.unlockedNonGold });
		// Each of the seven permanent product keys is saved as 1.
		Assert.Equal(Enumerable.Repeat(1, 7), Enumerable.Range(1, 7).Select(i => PlayerPrefs.GetInt("fps001_permanent_" + i)));
		Game.NoExceptions();
	}

	[Fact]
	public void Store_FailureMessagesReachTheErrorPanel()
	{
		FreshSave();
		Tap("StoreButton");
		Purchaser pu = Get<Purchaser>("Store");
		// A declined payment shows the generic failure text and logs ProcessPurchaseFailed.
		pu.OnPurchaseFailed(new Product(new ProductDefinition(Purchaser.kProductIDSackOfCoins, ProductType.Consumable)), PurchaseFailureReason.PaymentDeclined);
		Assert.Equal("Sorry! Your Purchase has failed. No charges were made. Please try again later. ", Text("PurchaseError/ErrorText"));
		Assert.Contains("Ad event: ProcessPurchaseFailed", EngineHost.Log);
		Tap("ErrorClose");
		// A product id the store does not know is reported as Purchase failed and logs
		// ProcessPurchaseUnknown.
		pu.ProcessPurchase(new PurchaseEventArgs(new Product(new ProductDefinition("fps001_other", ProductType.Consumable))));
		Assert.Equal("Purchase failed", Text("PurchaseError/ErrorText"));
		Assert.Contains("Ad event: ProcessPurchaseUnknown", EngineHost.Log);
		Assert.Equal(6, PlayerPrefs.GetInt("gold"));
		// Restoring purchases is unsupported on Android here, and the failure is logged.
		Tap("RestorePurchases");
		Assert.Contains("RestorePurchases FAIL. Not supported on this platform. Current = Android", EngineHost.Log);
		Game.NoExceptions();
	}

	[Fact]
	public void Settings_DebugGrantsOnTheSixthTap_UnlockOpensEveryMission_DeleteStartsOver()
	{
		FreshSave();
		// UnlockAll sets progress to 99; the extra frames let it finish.
		Tap("SettingsButton", "UnlockAll");
		EngineHost.RunFrames(3);
		Assert.Equal(99, GamePrefs.missionProgress);
		// Going back from the armory rebuilds the mission list, with Level98 pressable and Level99
		// shown as next.
		Panel("Armory").SetActive(true);
		Menu.backbutton();
		Assert.True(Get<Button>("Level98").interactable);
		Assert.Equal("Next", Get<Image>("Level99").sprite.name);

		Tap("MissionScoreOK", "SettingsButton");
		// Five taps do nothing. The sixth turns debug on and grants 1 + 100 = 101 gold and 100 +
		// 1000 = 1100 money.
		for (int i = 1; i <= 5; i++) Tap("DebugButton");
		Assert.False(GameSettings.debuger);
		Tap("DebugButton");
		Assert.True(GameSettings.debuger);
		Assert.Equal(new[] { 101, 1100 }, new[] { GamePrefs.gold, GamePrefs.money });
		Assert.Equal("Debug mode active!", Text("OptionsText"));
		// DeleteSaves requests quit. The relaunch is a first start with 0 gold, because its reward
		// cards are not closed yet.
		Tap("DeleteSaves");
		Assert.True(EngineHost.QuitRequested);
		Game.Launch();
		Assert.Contains("Warning: <b> This is first start </b>", EngineHost.Log);
		Assert.Equal(0, GamePrefs.gold);
		Game.NoExceptions();
	}

	[Fact]
	public void PauseMenuSettings_FollowTheSavedValues_ResumeGoesBackToTheMission()
	{
		FreshSave();
		// Opening and closing settings saves the autofire default, which is true.
		Tap("SettingsButton", "SettingsClose");
		Assert.True(PlayerPrefsX.GetBool("s_autofire"));
		GamePrefs.Tsensitivity = 3f;
		Tap("MapButton0", "EquipButton", "PlayButton");
		EngineHost.RunSeconds(9f);
		Tap("PauseMenuButton");
		Assert.Equal("Reward", Music.clip.name);
		// The pause toggles follow the saved values: autofire and music on, gore off.
		Assert.True(Get<Toggle>("PauseAutoFire").isOn && Get<Toggle>("PauseMusic").isOn);
		Assert.False(Get<Toggle>("PauseGore").isOn);
		Tap("PauseGore");
		Assert.True(GameSettings.isAdult && PlayerPrefsX.GetBool("isAdult"));
		// Setting the slider's value fires its change event, which brings the static, the save and
		// the camera's look sensitivity from 3 to 5.
		Get<Slider>("Sensitivity").value = 5f;
		Assert.Equal(new[] { 5f, 5f, 5f }, new[] { GamePrefs.Tsensitivity, PlayerPrefs.GetFloat("Tsensitivity"), Get<SmoothMouseLook>("FPS Camera").sensitivity });
		Tap("PauseMusic");
		// GetBool defaults to true, so this passes only if false was actually stored.
		Assert.False(Music.isPlaying || PlayerPrefsX.GetBool("s_musicIsOn", true));
		Tap("Resume");
		Assert.Null(Obj("PauseMenu"));
		Assert.False(Music.isPlaying);
		Game.NoExceptions();
	}

	/// <summary>
	/// A failed mission opens MissionFail, otherwise MissionScore. On a first start the map opens,
	/// or the loyalty reward when a day has passed.
	/// </summary>
	[Theory]
	[InlineData(false, false, false, "MissionScore")]
	[InlineData(false, true, false, "MissionFail")]
	[InlineData(true, false, false, "MapSelect")]
	[InlineData(true, false, true, "LoyaltyReward")]
	public void ScreenTransitions_OpenTheFirstPanel_EscapeTogglesTheExitDialog(bool firstStart, bool failed, bool dayPassed, string first)
	{
		// The transitions object is built by hand with six animated panels, each created inactive
		// under it.
		Game.Launch(scene: "Panels");
		new GameObject("EventSystem").AddComponent<EventSystem>();
		ScreenTransitions st = new GameObject("Panels").AddComponent<ScreenTransitions>();
		Func<string, Animator> A = n => { GameObject go = new GameObject(n); go.transform.SetParent(st.transform); go.SetActive(false); return go.AddComponent<Animator>(); };
		st.MissionFail = A("MissionFail"); st.MissionScore = A("MissionScore"); st.mapSelect = A("MapSelect");
		st.LoyaltyReward = A("LoyaltyReward"); st.mainMenu = A("MainMenu"); st.exitDialog = A("ExitDialog");
		// The flags must be set before SetupGo, which reads them to choose the first panel.
		GamePrefs.firstStart = firstStart; GamePrefs.lastMissionFailed = failed; GamePrefs.dayHasPased = dayPassed;
		st.SetupGo();
		Animator open = st.transform.Find(first).GetComponent<Animator>();
		Assert.True(open.gameObject.activeSelf && open.GetBool("Open"));
		// SetupGo clears dayHasPased whichever panel it opened.
		Assert.False(GamePrefs.dayHasPased);
		// Escape opens the exit dialog and closes the first panel; the second Escape closes the
		// dialog.
		Escape();
		Assert.True(st.exitDialog.gameObject.activeSelf && st.exitDialog.GetBool("Open"));
		Assert.False(open.gameObject.activeSelf || open.GetBool("Open"));
		Escape();
		Assert.False(st.exitDialog.gameObject.activeSelf);
		// back from the main menu shows the map a frame later.
		st.OpenPanel(st.mainMenu);
		st.back();
		EngineHost.Frame();
		Assert.True(st.mapSelect.gameObject.activeSelf);
		Assert.False(st.mainMenu.gameObject.activeSelf);
		Game.NoExceptions();
	}

	[Fact]
	public void Intro_LoadsTheMenuAfterTenSecondsUnlessCancelled_loadWhatLoadsScenesByName()
	{
		Game.Launch(wipeSave: true, scene: "Intro");
		new GameObject("Intro").AddComponent<introControl>();
		introControl cancelled = new GameObject("Intro2").AddComponent<introControl>();
		// One intro is cancelled after 5 s, and the other loads the menu at 10 s: there is no
		// Canvas at 9.9 s, but there is one by 10.1 s. The cancelled intro's object is gone with
		// the old scene.
		EngineHost.RunSeconds(5f);
		cancelled._cancelIntro();
		EngineHost.RunSeconds(4.9f);
		Assert.Null(Obj("Canvas"));
		EngineHost.RunSeconds(0.2f);
		Assert.NotNull(Obj("Canvas"));
		Assert.Null(Obj("Intro2"));

		loadWhat lw = new GameObject("Loader").AddComponent<loadWhat>();
		// LoadSceneNameString replaces the scene, so Canvas is gone a frame later.
		lw.LoadSceneNameString("TESTRANGE");
		EngineHost.Frame();
		Assert.Null(Obj("Canvas"));
		// Two WayPoints afterwards shows that CityHuge was added without unloading TESTRANGE.
		new GameObject("Loader").AddComponent<loadWhat>().LoadEnviroment("CityHuge");
		EngineHost.Frame();
		Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<Transform>().Count(t => t.name == "WayPoints"));
		Game.NoExceptions();
	}

	[Fact]
	public void KillPopup_CountsTowardsAMultiKill_UntilItsAnimationEndsIt()
	{
		Game.Launch(scene: "Mission");
		// Each popup that starts adds one to multiKill and shows the total taken from
		// EnemiesKilledLastMission.
		GamePrefs.EnemiesKilledLastMission = 5;
		Func<killPref> K = () => { GameObject go = new GameObject("Kill"); killPref k = go.AddComponent<killPref>(); k.textk = go.AddComponent<Text>(); return k; };
		killPref a = K(), b = K();
		EngineHost.Frame();
		Assert.Equal(2, HUDControl.multiKill);
		Assert.True(HUDControl.UPDT);
		Assert.Equal("Total zombies killed: 5", a.textk.text);
		a.SendMessage("disablePref");   // the popup animation's end event
		HUDControl.multiKill = 0;        // the HUD played the multi-kill callout meanwhile
		b.SendMessage("disablePref");
		EngineHost.Frame();
		// After the reset and b's end event the count stays 0, and no Kill object remains.
		Assert.Equal(0, HUDControl.multiKill);
		Assert.Null(Obj("Kill"));
		Game.NoExceptions();
	}

	[Fact]
	public void AchievementCounts_ReportTheirShareBetweenStartAndTarget()
	{
		// A new id on each run keeps earlier reports of the same id out of the result.
		string id = "T4-" + Guid.NewGuid();
		// Returns -1 unless LoadAchievements calls back before returning.
		Func<double> percent = () => { double p = -1; Social.LoadAchievements(a => p = a.Single(x => x.id == id).percentCompleted); return p; };
		Social.localUser.SetAuthenticated(true);
		try
		{
			Game.Launch(wipeSave: true);
			// The stored counter adds each value, and the percent is (counter - start) / (target -
			// start) × 100, clamped. A counter of 50 is below the start of 100, giving 0. The next
			// call makes it 550, giving 450 / 900 = 50%. The quest increment makes it 1550, giving
			// 100.
			GPGinit.ReportAndCalcAchivementPercent(50, 1000, 100, id);
			Assert.Equal(0, percent());
			GPGinit.ReportAndCalcAchivementPercent(500, 1000, 100, id);
			Assert.Equal(50, percent(), 3);
			GPGinit.incrementQuest(id, 1000);
			Assert.Equal(100, percent());
			Assert.Equal(1550, PlayerPrefs.GetInt("ach_" + id));
			Game.NoExceptions();
		}
		finally { Social.localUser.SetAuthenticated(false); }
	}
}
