/*
 * Drives whole missions through the engine host and checks the HUD, waves, route walker, save-me
 * offer, enemy gear, hazards, movers, camera effects and markers against the scene and the static
 * game state they leave behind. Each test starts from a fresh launch with a wiped save. It then
 * either loads a full mission through Mission (launch, set GamePrefs, ScreenManager.StartLoading,
 * eight seconds of run time) or uses PlayerScene, which opens the city scene with the Player scene
 * added and no mission prefab. Much of what is checked lives in statics such as GamePrefs,
 * HUDControl, PointWalker and currentMissionValues, so tests set them just before loading and read
 * them back afterwards. Waiting is done by stepping simulated time: RunUntil polls a condition
 * every 0.1 s, and BackInMenu is the usual end condition. Each test closes with Game.NoExceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using State = GamePrefs.GameState;

/// <summary>Jobs 15 to 23: a mission as the game runs it (a launch, a mission picked and loaded
/// through ScreenManager: environment, Player scene, mission prefab) or, for the parts a mission
/// holds without a wave, the environment and the Player scene on top of a launch.</summary>
public class MissionTests
{
	// ---- getting there ----
	static HUDControl Load(State state, int mission, int progress, string scene = "CityHuge")
	{
		// State, mission and progress are written before StartLoading so the loaded mission is
		// built from them; a test that needs other prefs, such as level, weapon or inventory, sets
		// them before calling Load as well.
		GamePrefs._gameState = state; GamePrefs.currentMission = mission; GamePrefs.missionProgress = progress;
		// The load goes through the ScreenManager on the persistent _GamePrefs object, looked up
		// by name, the same path a menu pick takes.
		GameObject.Find("_GamePrefs").GetComponent<ScreenManager>().StartLoading(scene);
		// Eight seconds of simulated time cover the load and the HUD's start; FindObjectOfType
		// returns null if no HUDControl came in.
		EngineHost.RunSeconds(8f);
		return Object.FindObjectOfType<HUDControl>();
	}
	static HUDControl Mission(State state, int mission, int progress, string scene = "CityHuge")
	{
		// The save is wiped here, so each Mission call starts from a fresh launch; Load alone
		// keeps the running session, which the replay checks rely on.
		Game.Launch(wipeSave: true);
		return Load(state, mission, progress, scene);
	}
	// The route and the player without a mission prefab (no waves).
	static HUDControl PlayerScene(State state = State.StandardMission)
	{
		Game.Launch(wipeSave: true);
		// The game state is set before the scenes load; the sniper route test passes SniperMission
		// here to get a walk that stays in place.
		GamePrefs._gameState = state;
		// Single-mode loading replaces whatever is open, and the Player scene is then added on
		// top; the three seconds below let the first leg of the route run.
		SceneManager.LoadScene("CityHuge");
		SceneManager.LoadScene("Player", LoadSceneMode.Additive);
		EngineHost.RunSeconds(3f);
		return Object.FindObjectOfType<HUDControl>();
	}
	static bool RunUntil(Func<bool> done, float seconds)
	{
		// Polls done before each 0.1 s step and returns true as soon as it holds; after about
		// seconds × 10 steps it gives done one last try. For example, with 5 it checks at 0, 0.1
		// and so on up to about 5.
		for (float t = 0; t < seconds; t += 0.1f) { if (done()) return true; EngineHost.RunSeconds(0.1f); }
		return done();
	}
	/// <summary>
	/// Both objects are found by name and only while active, so renaming either one, or leaving
	/// ScreenPanels inactive, breaks every wait that uses this check.
	/// </summary>
	static bool BackInMenu() { return GameObject.Find("FPS Player") == null && GameObject.Find("ScreenPanels") != null; }
	static void Escape()
	{
		// The helper fails the calling test if the menu is not back within 5 s of the key press;
		// the failure test shows that Escape ends the mission as failed.
		EngineHost.PressKey(KeyCode.Escape);
		Assert.True(RunUntil(BackInMenu, 5f));
		EngineHost.RunSeconds(1f);  // the menu's own copy of _GamePrefs has gone
	}
	/// <summary>
	/// Looked up by name on each use, so it throws a NullReferenceException once the player is
	/// gone, for example after the return to the menu.
	/// </summary>
	static FPSPlayer Player { get { return GameObject.Find("FPS Player").GetComponent<FPSPlayer>(); } }
	/// <summary>
	/// Every CharacterDamage in the scene, not only the wave's: enemies spawned with Enemy and any
	/// other character count too.
	/// </summary>
	static CharacterDamage[] Enemies { get { return Object.FindObjectsOfType<CharacterDamage>(); } }
	static void Shoot(CharacterDamage e, bool head)
	{
		// 1000 damage kills each wave enemy in these tests. The hit point is 1.7 above the feet
		// for a head shot and 1 for a body shot, and the headshot counts checked later depend on
		// that height.
		e.ApplyDamage(1000f, e.transform.position + Vector3.up * (head ? 1.7f : 1f), Vector3.zero, Camera.main.transform, true);
	}
	/// <summary>
	/// Counts only direct children of the HUD named after the prefab plus "(Clone)", the name
	/// Instantiate gives a copy; a nested or renamed copy is not counted.
	/// </summary>
	static int Shown(HUDControl hud, string prefab) { return hud.transform.Cast<Transform>().Count(t => t.name == prefab + "(Clone)"); }
	static GameObject Enemy(Vector3 at)
	{
		// Spawns the first entry of GameSettings.AllZombies at the given point, outside any wave
		// spawner.
		return Object.Instantiate(GameObject.Find("_GamePrefs").GetComponent<GameSettings>().AllZombies[0], at, Quaternion.identity);
	}

	// ---- job 15: the HUD's start and its events ----
	[Fact]
	public void HudStart_GivesFirstMissionGifts_CountsReplays_AndSetsHealthFromLevel()
	{
		Game.Launch(wipeSave: true);
		// Set after Launch and before Load. Level 3 is expected to give 130 health, and the kill
		// and shot counters start at 9 so the check after loading can show that the HUD's start
		// cleared them.
		GamePrefs.PlayerLevel = 3; GamePrefs.EnemiesKilledLastMission = 9; currentMissionValues.bulletsFiredLastMission = 9;
		HUDControl hud = Load(State.StandardMission, 0, 0);
		// The first-mission gifts: one each of inventory entries 1 and 5, and the two quick slots
		// set to 1 and 5.
		Assert.Equal(new[] { 1, 1, 1, 5 }, new[] { GamePrefs.InventoryList[1], GamePrefs.InventoryList[5], GamePrefs.inventorySlot1, GamePrefs.inventorySlot2 });
		Assert.Equal(130f, Player.maximumHitPoints); Assert.Equal(130f, Player.hitPoints);
		Assert.Equal("130", hud.playerEnergy.text); Assert.Equal(130f, hud.HealthSlider.maxValue);
		Assert.True(hud.HUDOBJ.activeSelf);
		// The last mission's kills and shots and the live zombie count are checked together as a
		// sum of zero, which is the reset the HUD's start is expected to make.
		Assert.Equal(0, GamePrefs.EnemiesKilledLastMission + currentMissionValues.bulletsFiredLastMission + HUDControl.zombieCount);
		// The replay count is read as it stands after the first start rather than assumed; loading
		// the same mission again must raise it by one.
		int first = PlayerPrefs.GetInt("playagain");

		// Back out with Escape and play the same mission again: one more replay; another mission starts the count over.
		Escape();
		Load(State.StandardMission, 0, 0);
		Assert.Equal(first + 1, PlayerPrefs.GetInt("playagain"));
		Escape();
		// Entry 5 is cleared before mission 2 loads, so a gift handed out again would show as a
		// non-zero value below.
		GamePrefs.InventoryList[5] = 0;
		Load(State.StandardMission, 2, 2);
		Assert.Equal(0, PlayerPrefs.GetInt("playagain"));
		Assert.Equal(0, GamePrefs.InventoryList[5]);  // gifts only on the very first mission
		Game.NoExceptions();
	}

	[Fact]
	public void HudEvents_ShowKillHeadshotMultiKillDangerAndHealth()
	{
		// Mission 2 at progress 2 opens with a wave of three enemies, all of them visible to
		// Enemies.
		HUDControl hud = Mission(State.StandardMission, 2, 2);
		CharacterDamage[] wave = Enemies;
		Assert.Equal(3, wave.Length);
		// Each body shot is followed by 0.2 s so the HUD can put up its callouts. Three quick
		// kills are expected to give three Kill callouts, one MultiKill and no HeadShot.
		foreach (CharacterDamage e in wave) { Shoot(e, false); EngineHost.RunSeconds(0.2f); }
		Assert.Equal(3, HUDControl.zombieCount);
		Assert.Equal(3, Shown(hud, "Kill"));
		Assert.Equal(1, Shown(hud, "MultiKill")); Assert.Equal(1, GamePrefs.MultiKillsLastMission);
		Assert.Equal(0, Shown(hud, "HeadShot"));

		// The next wave: the go callout, the walk, then the danger callout; a headshot there.
		Assert.True(RunUntil(() => Enemies.Length > 0 && PointWalker.finished && Shown(hud, "Danger") == 2, 10f));
		// Both callouts are Danger prefabs and only their text tells them apart: Go! first, then
		// Danger, in child order.
		Assert.Equal(new[] { "Go!", "Danger" }, hud.transform.Cast<Transform>().Where(t => t.name == "Danger(Clone)").Select(t => t.GetComponentInChildren<Text>().text));
		Shoot(Enemies[0], true);
		EngineHost.RunSeconds(0.2f);
		// The head shot raises the headshot count and adds a HeadShot callout while Kill stays at
		// 3. Kills last mission reach 4: three body kills plus this one.
		Assert.Equal(1, HUDControl.headShootCount); Assert.Equal(1, Shown(hud, "HeadShot")); Assert.Equal(3, Shown(hud, "Kill"));
		Assert.Equal(4, GamePrefs.EnemiesKilledLastMission);

		// Damage: blood on the screen, the health counts down to the new value.
		Player.ApplyDamage(40f);
		EngineHost.RunSeconds(0.25f);
		Assert.Equal(1, Shown(hud, "BloodSplat"));
		int mid = int.Parse(hud.playerEnergy.text);
		Assert.InRange(mid, 61, 99);
		EngineHost.RunSeconds(0.5f);
		Assert.Equal("60", hud.playerEnergy.text); Assert.Equal(60f, hud.HealthSlider.value); Assert.Equal(60f, GamePrefs.EnergyCount);
		Game.NoExceptions();
	}

	// ---- job 16: the mission's end ----
	[Theory]
	[InlineData(State.StandardMission, "standard", 2, 2, 50, 0, 0, 3, true, true, 3)]     // health 50 of 50; headshots 3 > 2
	[InlineData(State.StandardMission, "standard", 2, 2, 49, 10, 10, 2, false, false, 3)] // below both; precision has no say (goal 0)
	[InlineData(State.StandardMission, "standard", 1, 1, 100, 10, 4, 0, true, true, 2)]   // precision goal 40: 40 %
	[InlineData(State.StandardMission, "standard", 1, 3, 100, 10, 3, 9, true, false, 3)]  // 30 %: headshots do not count; an older mission leaves progress
	[InlineData(State.SniperMission, "sniper", 2, 2, 10, 10, 7, 5, true, true, 3)]        // 70 % and 5 > 4 headshots; health has no say
	[InlineData(State.SniperMission, "sniper", 2, 2, 100, 10, 6, 4, false, false, 3)]
	[InlineData(State.world4, "World4", 2, 2, 100, 10, 7, 4, true, false, 3)]
	public void MissionEnd_AwardsStarsPerModeAndGoal_AndAdvancesOnlyTheNewestMission(State state, string mode, int mission, int progress,
		int health, int fired, int hit, int heads, bool st2, bool st3, int progressAfter)
	{
		// Each row damages the player down to its health, sets shots, hits and headshots, and ends
		// the mission. For example, row 3 (10 fired, 4 hit) makes 40 % against a goal of 40 and
		// earns both extra stars, while row 4 at 30 % earns only the second.
		HUDControl hud = Mission(state, mission, progress);
		// The player starts at 100, so 100 − health leaves exactly the row's health; for example,
		// health 49 takes a 51 hit.
		Player.ApplyDamage(100f - health);
		currentMissionValues.bulletsFiredLastMission = fired; currentMissionValues.bulletsHitLastMission = hit;
		HUDControl.headShootCount = heads;
		HUDControl.missionComplete = true; HUDControl.UPDT = true;  // as the route's end does
		// The win panel must appear within 6 s and read You Win, and the game then returns to the
		// menu by itself within 20 s.
		Assert.True(RunUntil(() => Shown(hud, "MissionSuccess") == 1, 6f));
		Assert.Equal("You Win", hud.MissionSuccsesPrefab.GetComponentInChildren<Text>().text);
		Assert.True(RunUntil(BackInMenu, 20f));
		// The first star always comes with a win. The in-memory star arrays and the saved bool
		// arrays, keyed as "star" plus the number plus the mode (for example star2sniper), must
		// agree.
		Assert.Equal(new[] { true, st2, st3 }, new[] { GamePrefs.star1[mission], GamePrefs.star2[mission], GamePrefs.star3[mission] });
		Assert.Equal(new[] { true, st2, st3 }, new[] { 1, 2, 3 }.Select(n => PlayerPrefsX.GetBoolArray("star" + n + mode)[mission]));
		// Progress rises only when mission equals progress (2 at 2 gives 3, 1 at 1 gives 2);
		// mission 1 at progress 3 leaves it at 3.
		Assert.Equal(progressAfter, GamePrefs.missionProgress);
		Assert.False(GamePrefs.lastMissionFailed);
		// The end sequence must leave the time scale back at 1.
		Assert.Equal(1f, Time.timeScale);
		Game.NoExceptions();
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void MissionEnd_FailureOrEscape_ReturnsToTheMenuAsFailedWithoutStars(bool escape)
	{
		HUDControl hud = Mission(State.StandardMission, 2, 2);
		// Escape and an explicit failure must end the same way: the failed flag set, no first star
		// on mission 2 and progress still at 2.
		if (escape) Escape();
		else
		{
			HUDControl.missionFailed = true; HUDControl.UPDT = true;  // as a death without the save-me offer does
			Assert.True(RunUntil(() => Shown(hud, "MissionFailed") == 1, 6f));
			Assert.True(RunUntil(BackInMenu, 15f));
		}
		Assert.True(GamePrefs.lastMissionFailed);
		Assert.False(GamePrefs.star1[2]); Assert.Equal(2, GamePrefs.missionProgress);
		Game.NoExceptions();
	}

	[Fact]
	public void WeaponTrial_Ends59SecondsOnAsTimesUpWithoutStars()
	{
		// The weapon trial is loaded in the TESTRANGE scene instead of the city.
		HUDControl hud = Mission(State.TestWeapon, 0, 0, "TESTRANGE");
		Text clock = hud.timerObject.GetComponentInChildren<Text>();
		Assert.True(GameScenes.Press("FireButton"));  // steady fire: the trial's unlimited spawners never end a wave
		Assert.True(hud.timerObject.activeSelf);
		EngineHost.RunSeconds(29f);
		// Substring(2) drops the leading "0:" of the clock. After 29 s of a 59 s trial the
		// remaining seconds are allowed anywhere from 25 to 35 around the expected 30.
		Assert.InRange(int.Parse(clock.text.Substring(2)), 25, 35);
		Assert.True(HUDControl.zombieCount > 5);
		Assert.False(HUDControl.missionComplete || GamePrefs.star1[0]);
		// The clock must read 0:0, with no leading zero on the seconds, within another 30 s, which
		// puts the end about 59 s in.
		Assert.True(RunUntil(() => clock.text == "0:0", 30f));
		Assert.True(RunUntil(() => Shown(hud, "MissionSuccess") == 1, 6f));
		// The trial ends through the success panel with the text Time's Up!, and it gives no star
		// and leaves progress at 0.
		Assert.Equal("Time's Up!", hud.MissionSuccsesPrefab.GetComponentInChildren<Text>().text);
		Assert.True(RunUntil(BackInMenu, 20f));
		Assert.False(GamePrefs.star1[0]); Assert.Equal(0, GamePrefs.missionProgress);
		Game.NoExceptions();
	}

	// ---- job 17: the HUD's buttons ----
	[Fact]
	public void HudButtons_FireCountsShotsAndHits_ReloadAndSniperZoom()
	{
		Game.Launch(wipeSave: true);
		GamePrefs.currentWeapon1 = 7;  // the sniper rifle equipped
		HUDControl hud = Load(State.StandardMission, 2, 2);
		InputControl input = Player.GetComponent<InputControl>();
		// Holding fire for one second is expected to fire 9 to 11 rounds, and with the wave in
		// front nearly every round hits.
		Assert.True(GameScenes.Press("FireButton"));
		Assert.True(input.fireHold);
		EngineHost.RunSeconds(1f);
		Assert.InRange(currentMissionValues.bulletsFiredLastMission, 9, 11);
		Assert.InRange(currentMissionValues.bulletsHitLastMission, 9, 11);  // the wave stands in the line of fire
		Assert.True(HUDControl.zombieCount >= 1);
		// A second press toggles the hold off; the shot count must then stay the same for a full
		// second.
		GameScenes.Press("FireButton");
		int fired = currentMissionValues.bulletsFiredLastMission;
		EngineHost.RunSeconds(1f);
		Assert.False(input.fireHold); Assert.Equal(fired, currentMissionValues.bulletsFiredLastMission);

		// Reload toggles as well: on after one press, off after the next.
		GameScenes.Press("ReloadButton"); Assert.True(input.reloadPress);
		GameScenes.Press("ReloadButton"); Assert.False(input.reloadPress);
		Assert.False(hud.sniperzoomreticle.activeSelf);
		// One frame after the zoom press the player is zoomed and the reticle shows; the zoom
		// slider sets the sniper camera's field of view with no frame in between.
		GameScenes.Press("ZoomButton"); EngineHost.Frame();
		Assert.True(Player.zoomed); Assert.True(hud.sniperzoomreticle.activeSelf);
		hud.zoomslider.value = 20f;
		Assert.Equal(20f, hud.sniperCam.fieldOfView);
		GameScenes.Press("ZoomButton"); EngineHost.Frame();
		Assert.False(hud.sniperzoomreticle.activeSelf);
		Game.NoExceptions();
	}

	[Fact]
	public void HudButtons_GrenadeWithCooldown_Turret_SpecialAmmo_Pause()
	{
		Game.Launch(wipeSave: true);
		// Two grenades (entry 5), one turret (entry 4) and three special rounds (entry 7) are set
		// after Launch and before Load, so the HUD starts with those buttons.
		GamePrefs.InventoryList[5] = 2; GamePrefs.InventoryList[4] = 1; GamePrefs.InventoryList[7] = 3;
		HUDControl hud = Load(State.StandardMission, 2, 2);
		Assert.True(GameScenes.Press("GrenadeButton"));
		EngineHost.Frame();
		GameObject thrown = GameObject.Find("Grenade(Clone)");
		// The grenade exists one frame after the press and is thrown at more than 9 units per
		// second; the count and the button label both drop to 1.
		Assert.NotNull(thrown); Assert.True(thrown.GetComponent<Rigidbody>().velocity.magnitude > 9f);
		Assert.Equal(1, GamePrefs.InventoryList[5]); Assert.Equal("1", hud.grenade.GetComponentInChildren<Text>().text);
		Assert.False(GameScenes.Press("GrenadeButton"));  // cooling down
		EngineHost.RunSeconds(7.5f);
		// After 7.5 s the cooldown still reads 7 to 10, so the whole cooldown is at least 14.5 s;
		// the press stays refused until the text hides.
		Assert.InRange(float.Parse(hud.grenadeText.GetComponent<Text>().text), 7f, 10f);
		Assert.False(GameScenes.Press("GrenadeButton"));
		Assert.True(RunUntil(() => !hud.grenadeText.activeSelf, 15f));
		Assert.True(GameScenes.Press("GrenadeButton"));
		EngineHost.Frame();
		// Using the last grenade leaves no active GrenadeButton, since GameObject.Find only
		// returns active objects.
		Assert.Equal(0, GamePrefs.InventoryList[5]); Assert.Null(GameObject.Find("GrenadeButton"));

		Assert.True(GameScenes.Press("TurretButton"));
		GameObject turret = GameObject.Find("Turret(Clone)");
		// The turret is placed at the HUD's turretLocation and turned 180 degrees about y, checked
		// to one decimal place; using it spends the only one.
		Assert.Equal(hud.turretLocation.position, turret.transform.position);
		Assert.Equal(180f, turret.transform.eulerAngles.y, 1);
		Assert.Equal(0, GamePrefs.InventoryList[4]);

		// Special ammo: on, the count follows the shots; the last round turns it off and the button goes.
		Assert.True(GameScenes.Press("SpecialAmmoButton"));
		Assert.True(GamePrefs._UseSpecialAmmo);
		// The panel's count is read only after 0.6 s so it has caught up with the ammo state.
		EngineHost.RunSeconds(0.6f);
		Assert.Equal("3", hud.specialAmmoPanel.GetComponentInChildren<Text>().text);
		// A 0.15 s burst through hud.Fire spends at least one special round, and the panel must
		// then show whatever is left.
		hud.Fire(true);
		EngineHost.RunSeconds(0.15f);
		hud.Fire(false);
		EngineHost.RunSeconds(0.6f);
		Assert.Equal(GamePrefs.InventoryList[7].ToString(), hud.specialAmmoPanel.GetComponentInChildren<Text>().text);
		Assert.True(GamePrefs.InventoryList[7] < 3);
		// Held fire spends the rest. Within 3 s the button is gone, special ammo is switched off
		// and the count is 0.
		hud.Fire(true);
		Assert.True(RunUntil(() => GameObject.Find("SpecialAmmoButton") == null, 3f));
		hud.Fire(false);
		Assert.False(GamePrefs._UseSpecialAmmo); Assert.Equal(0, GamePrefs.InventoryList[7]);

		// The pause button adds a PauseMenu child directly under the HUD.
		Assert.True(GameScenes.Press("PauseMenuButton"));
		Assert.NotNull(hud.transform.Find("PauseMenu"));
		Game.NoExceptions();
	}

	// ---- job 18: the waves ----
	[Theory]
	[InlineData(2, new[] { 1, 2, 3, 4 })]
	[InlineData(4, new[] { 1, 2, 3, 4, 3 })]  // mission row 4 has GoBackLoop 1: it walks back one point before it ends
	public void Waves_NextWaveStartsWhenAllAreKilled_RouteEndCompletesTheMission(int mission, int[] order)
	{
		// Mission and progress are equal, so a completed run must raise progress by one.
		Mission(State.StandardMission, mission, mission);
		WaveManager waves = Object.FindObjectOfType<WaveManager>();
		Assert.Equal(1, waves.waveNumber);
		// Ten seconds without a kill must leave the wave number at 1.
		EngineHost.RunSeconds(10f);
		Assert.Equal(1, waves.waveNumber);  // nobody killed: the wave holds
		int kills = 0;
		var seen = new List<int> { 1 };
		// Runs up to 120 one-second rounds. Each round shoots every character on the field,
		// alternating head and body shots by round, counts the kills and records each new wave
		// number; the loop stops early once the menu is back.
		for (int t = 0; t < 120 && !BackInMenu(); t++)
		{
			foreach (CharacterDamage e in Enemies) { Shoot(e, t % 2 == 0); kills++; }
			EngineHost.RunSeconds(1f);
			// Unity's bool conversion of waves is false once the mission has unloaded and the
			// WaveManager has been destroyed, so nothing is recorded from it then.
			if (waves && waves.waveNumber != seen.Last()) seen.Add(waves.waveNumber);
		}
		Assert.Equal(order, seen);
		Assert.True(BackInMenu());
		// Every shot here is counted as a kill, so both the total kills and the last mission's
		// kills must equal this loop's count.
		Assert.Equal(kills, GamePrefs.enemieskilled); Assert.Equal(kills, GamePrefs.EnemiesKilledLastMission);
		Assert.True(GamePrefs.star1[mission]); Assert.Equal(mission + 1, GamePrefs.missionProgress);
		Game.NoExceptions();
	}

	[Theory]
	[InlineData(State.StandardMission, "CityHuge", 2, 1, 2, 1, false)]   // mission row 2, PlayerPoint1 "2 2 ... 1 1": spawner 1 is a level spawner
	[InlineData(State.SniperMission, "CityHuge", 5, 5, 10, 10, false)]   // the drone's 10 kills shared over 2 spawners
	[InlineData(State.world4, "CityHuge", 5, 5, 10, 10, false)]
	[InlineData(State.TestWeapon, "TESTRANGE", 25, 25, 5, 5, true)]
	public void Waves_SetUpTheFirstWavePerMode(State state, string scene, int count0, int count1, int max0, int max1, bool unlimited)
	{
		// Each row uses mission 2 at progress 2; only the mode and the scene change.
		Mission(state, 2, 2, scene);
		WaveManager waves = Object.FindObjectOfType<WaveManager>();
		List<NPCSpawner> s = waves.waves[0].NpcSpawners;
		// Reads the first wave's first two spawners: how many each spawns and how many may be
		// active at once.
		Assert.Equal(new[] { count0, count1, max0, max1 }, new[] { s[0].NpcsToSpawn, s[1].NpcsToSpawn, s[0].maxActiveNpcs, s[1].maxActiveNpcs });
		// The manager's total is the two spawners' sum, for example 25 + 25 = 50 in the weapon
		// trial.
		Assert.Equal(count0 + count1, waves.NpcsToSpawn);
		Assert.Equal(unlimited, s[0].unlimitedSpawning);
		Assert.False(s[0].pauseSpawning || s[1].pauseSpawning);
		// Every spawner of the second wave starts paused; only the first wave spawns at the start.
		Assert.True(waves.waves[1].NpcSpawners.All(x => x.pauseSpawning));
		// The saved last spawn point is 1 after setup in every mode.
		Assert.Equal(1, PlayerPrefs.GetInt("lastspawnpoint"));
		Game.NoExceptions();
	}

	[Theory]
	[InlineData(3, false, 2, 0)]
	[InlineData(21, false, 6, 1)]  // beyond the first set of levels (11): water
	[InlineData(22, true, 6, 0)]   // twice the levels: fog, no sky dome
	[InlineData(45, true, 12, 1)]  // above 40: water again
	public void Waves_FogWaterAndNpcGrowthByMission(int mission, bool fog, int npcs, int water)
	{
		Mission(State.StandardMission, mission, mission);
		// Fog and the SkyDOM object must not both be present. The NPC total grows with the
		// mission: 2 at mission 3, 6 at 21 and 22, 12 at 45.
		Assert.Equal(fog, RenderSettings.fog);
		Assert.Equal(!fog, GameObject.Find("SkyDOM") != null);
		Assert.Equal(npcs, WaveManager.newNPCtotal);
		Assert.Equal(water, CountRoots("Water(Clone)"));
		Game.NoExceptions();
	}
	/// <summary>
	/// Counts active objects with the name by finding and destroying them one at a time.
	/// DestroyImmediate is needed because Destroy waits for the frame's end, and Find would keep
	/// returning the same object forever; the copies are gone afterwards.
	/// </summary>
	static int CountRoots(string name) { int n = 0; while (GameObject.Find(name)) { n++; Object.DestroyImmediate(GameObject.Find(name)); } return n; }

	// ---- job 19: walking the route ----
	[Fact]
	public void Route_WalksTheLegsBackAndForth_ArrivingWithinTheRadius()
	{
		HUDControl hud = PlayerScene();
		Transform player = Player.transform;
		Image fader = faderPanel._faderpanel.GetComponent<Image>();
		// Points at z 10, 20, 30, 40; the first leg (to 10) starts by itself. Going out the radius is 1.25, coming back 1.5.
		// A frame's walk is 8/30: the player stops within a step inside the radius.
		Assert.InRange(10f - player.position.z, 0.98f, 1.25f); Assert.Equal(1, PointWalker.waypointIndex);
		// Targets and arrival radii for the seven legs started below: out to 40, back to 10, then
		// out again to 20. The wider 1.5 radius applies on the way back.
		float[] points = { 20f, 30f, 40f, 30f, 20f, 10f, 20f }, radius = { 1.25f, 1.25f, 1.25f, 1.5f, 1.5f, 1.5f, 1.25f };
		// The waypoint index after each leg. After reaching 40 (index 3) the next is 2, and after
		// reaching 10 (index 0) it is 1 again.
		int[] next = { 2, 3, 2, 1, 0, 1, 2 };
		for (int leg = 0; leg < points.Length; leg++)
		{
			PointWalker.startMoving = true;  // as the HUD's Walker starts each leg
			EngineHost.RunSeconds(0.5f);
			// While a leg runs, the HUD is hidden, the fader is more than half opaque and forward
			// is held as if it were pressed.
			Assert.False(hud.HUDOBJ.activeSelf); Assert.True(fader.color.a > 0.5f);
			Assert.True(Player.GetComponent<InputControl>().forwardHold);
			Assert.True(RunUntil(() => !PointWalker.startMoving, 10f));
			// Distance is measured in the ground plane only: the player's own y is copied into the
			// point so height drops out.
			Vector3 off = player.position - new Vector3(0f, player.position.y, points[leg]);
			// The window runs from the radius minus one frame's step up to the radius, for example
			// 1.23 to 1.5 on the way back.
			Assert.InRange(off.magnitude, radius[leg] - 0.27f, radius[leg]);
			Assert.Equal(next[leg], PointWalker.waypointIndex);
			EngineHost.RunSeconds(1f);
			// One second after arriving, the HUD is back, the fader is clear and forward is
			// released.
			Assert.True(hud.HUDOBJ.activeSelf); Assert.Equal(0f, fader.color.a);
			Assert.False(Player.GetComponent<InputControl>().forwardHold);
		}
		Game.NoExceptions();
	}

	[Fact]
	public void Route_StaticMissionAdvancesInPlace_JoystickLegEndsAtTheCheckpoint()
	{
		PlayerScene(State.SniperMission);
		Assert.Equal(1, PointWalker.waypointIndex);  // the first leg ended where it began
		// Each leg is given half a second; in a sniper mission the legs end where they start, so
		// the index turns over while the player never leaves the origin.
		for (int leg = 0; leg < 3; leg++) { PointWalker.startMoving = true; EngineHost.RunSeconds(0.5f); }
		Assert.Equal(Vector3.zero, Player.transform.position);
		Assert.Equal(2, PointWalker.waypointIndex); Assert.False(PointWalker.startMoving);  // 2, 3, back to 2

		// Joystick: the leg's checkpoint stands at the point, the wave waits for it; the player walks in.
		Game.Launch(wipeSave: true);
		// Joystick controls are set after the fresh launch and before loading, so the mission is
		// built for them.
		GameSettings._GameControlls = GameSettings.GameControlls.joystickMobile;
		Load(State.StandardMission, 2, 2);
		GameObject mark = GameObject.Find("CheckPoint(Clone)");
		// The checkpoint stands at the first route point, z = 10.
		Assert.Equal(new Vector3(0f, 0f, 10f), mark.transform.position);
		EngineHost.RunSeconds(3f);
		// Three seconds on, the wave is still waiting: check is set, there are no enemies and the
		// player has not moved.
		Assert.True(checkpoint.check); Assert.Empty(Enemies); Assert.Equal(0f, Player.transform.position.z);
		Player.transform.position = new Vector3(0f, 0f, 9.5f);
		// The player is put 0.5 short of the point and the trigger is fired by hand. A frame later
		// the marker is destroyed, check is cleared and the walker counts the leg as finished.
		mark.SendMessage("OnTriggerEnter", Player.GetComponent<Collider>());
		EngineHost.Frame();
		Assert.True(mark == null); Assert.False(checkpoint.check); Assert.True(PointWalker.finished);
		Assert.Equal(1, PointWalker.waypointIndex);
		Assert.True(RunUntil(() => Enemies.Length > 0, 3f));
		Game.NoExceptions();
	}

	// ---- job 20: save me ----
	[Theory]
	[InlineData("SaveMeVideo")]
	[InlineData("SaveMeClose")]
	[InlineData(null)]  // the countdown runs out
	public void SaveMe_PausesCountsDownInRealTime_RevivesThroughTheVideoOrFails(string press)
	{
		HUDControl hud = Mission(State.StandardMission, 2, 2);
		// A reward video is marked available before the death, so the save-me offer has a video to
		// show.
		androidCall.imaRewardVideo = true;
		// 1000 damage kills the player. A frame later the SaveMe panel is under the HUD, time is
		// stopped and the offer is active.
		Player.ApplyDamage(1000f);
		EngineHost.Frame();
		SaveMe panel = hud.transform.Find("SaveMe").GetComponent<SaveMe>();
		Assert.Equal(0f, Time.timeScale); Assert.True(SaveMe.saveMeActive);
		EngineHost.RunSeconds(10f);
		// With the time scale at 0, only real time can move the bar; after 10 s the test accepts
		// 255 to 287.
		Assert.InRange(panel.Sliderbar.value, 255f, 287f);  // a step each 0.1 s of real time
		if (press != null) Assert.True(GameScenes.Press(press));
		// Every path closes the panel within 40 s: one of the two buttons, or the countdown
		// running out.
		Assert.True(RunUntil(() => panel == null, 40f));
		if (press == "SaveMeVideo")
		{
			EngineHost.Frame();
			// The video path restores normal time and full health, keeps the mission alive and
			// writes the reward line to EngineHost.Log.
			Assert.Equal(1f, Time.timeScale); Assert.Equal(100f, Player.hitPoints); Assert.False(HUDControl.missionFailed);
			Assert.Contains("Reward video watched: SaveMe", EngineHost.Log);
			EngineHost.RunSeconds(2f);
			Assert.Equal("100", hud.playerEnergy.text);
			Player.ApplyDamage(1000f);  // a later death: no second offer
			EngineHost.Frame();
			Assert.Null(hud.transform.Find("SaveMe"));
		}
		// All three paths end in the failure panel and the menu; the video path gets there through
		// its second death.
		Assert.True(RunUntil(() => Shown(hud, "MissionFailed") == 1, 6f));
		Assert.True(RunUntil(BackInMenu, 15f));
		Assert.True(GamePrefs.lastMissionFailed);
		Game.NoExceptions();
	}

	// ---- job 21: the enemy's gear ----
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void EnemyGear_ComesOffOnTheSecondHit_OrTheFirstWithTheBackupWeapon_AndPassesATenth(bool backup)
	{
		PlayerScene();
		// backupWeapon is set before the enemy is spawned.
		GamePrefs.backupWeapon = backup;
		GameObject enemy = Enemy(new Vector3(0f, 0f, 15f));
		EngineHost.Frame();
		CharacterDamage body = enemy.GetComponent<CharacterDamage>();
		IKcontrol ik = enemy.GetComponent<IKcontrol>();
		Transform helm = enemy.transform.Find("helmet"), prop = enemy.transform.Find("Prop");
		// The enemy holds its Prop, and IK puts the right hand on the prop's RightHand child; the
		// helmet starts kinematic.
		Assert.Equal(prop.gameObject, enemy.GetComponent<AI>().holdSomething);
		Assert.True(ik.ikActive); Assert.Equal(prop.Find("RightHand"), ik.rightHandObj);
		Assert.True(helm.GetComponent<Rigidbody>().isKinematic);
		// Each piece takes one 50 hit. Without the backup weapon both pieces stay on and the body
		// keeps 100; with it, both come off at once.
		helm.gameObject.SendMessage("ApplyDamage", 50f); prop.gameObject.SendMessage("ApplyDamage", 50f);
		if (!backup)
		{
			Assert.Equal(enemy.transform, helm.parent); Assert.Equal(enemy.transform, prop.parent);
			Assert.Equal(100f, body.hitPoints); Assert.True(helm.GetComponent<SphereCollider>().enabled);
			helm.gameObject.SendMessage("ApplyDamage", 50f); prop.gameObject.SendMessage("ApplyDamage", 50f);
		}
		Assert.Null(helm.parent); Assert.Null(prop.parent);
		// Whichever path was taken, once the gear is off the body stands at 90.
		Assert.Equal(90f, body.hitPoints);
		// The knocked-off helmet becomes a free rigid body and plays its sound.
		Assert.False(helm.GetComponent<Rigidbody>().isKinematic); Assert.True(helm.GetComponent<AudioSource>().isPlaying);
		// With the prop gone, the IK hand target is cleared and the IK component is disabled.
		Assert.Null(ik.rightHandObj); Assert.False(ik.enabled);
		helm.gameObject.SendMessage("ApplyDamage", 50f);
		Assert.Equal(90f, body.hitPoints);  // once off, hits no longer reach the wearer

		// A thrown prop leaves the hands at once and is gone two seconds later.
		GameObject other = Enemy(new Vector3(2f, 0f, 15f));
		EngineHost.Frame();
		Transform held = other.transform.Find("Prop");
		// The throw is started by sending thorwIt by name; the prop leaves the hands and IK is
		// switched off at once.
		held.gameObject.SendMessage("thorwIt");
		Assert.Null(held.parent); Assert.False(other.GetComponent<IKcontrol>().ikActive);
		Vector3 toCamera = (GameObject.Find("FPS Camera").transform.position - held.position).normalized;
		// A dot product above 0.99 puts the throw within about 8 degrees of the line to the
		// camera.
		Assert.True(Vector3.Dot(held.GetComponent<Rigidbody>().velocity.normalized, toCamera) > 0.99f, "thrown at the player");
		EngineHost.RunSeconds(2.1f);
		// Comparing with null uses Unity's check for destroyed objects. The thrown prop is gone
		// after 2.1 s while the helmet remains, and two seconds later the knocked-off gear is gone
		// as well while the enemy stays.
		Assert.True(held == null); Assert.True(helm != null);
		EngineHost.RunSeconds(2f);
		Assert.True(helm == null && prop == null && enemy != null);
		Game.NoExceptions();
	}

	// ---- job 22: hazards and movers ----
	[Fact]
	public void Hazards_CrusherKillsOnce_DeathZoneKillsFromFullHealthAndTakesEnemies()
	{
		HUDControl hud = PlayerScene();
		Collider player = Player.GetComponent<Collider>();
		ElevatorCrushCollider crush = new GameObject("Crusher").AddComponent<ElevatorCrushCollider>();
		// A tiny clip gives the crusher a sound to play; the OneShotAudio object then shows that
		// it played.
		crush.squishSnd = AudioClip.Create("Squish", 100, 1, 100, false);
		// Triggers are fired by SendMessage rather than by physics contact.
		crush.gameObject.SendMessage("OnTriggerEnter", player);
		EngineHost.Frame();
		Assert.Equal(0f, Player.hitPoints); Assert.NotNull(GameObject.Find("OneShotAudio"));
		// The crusher death brings up the save-me offer, and the video button revives the player
		// before the crusher is entered a second time.
		GameScenes.Press("SaveMeVideo");
		EngineHost.RunSeconds(1f);
		crush.gameObject.SendMessage("OnTriggerEnter", player);
		Assert.Equal(100f, Player.hitPoints);  // once per crusher

		GameObject zone = new GameObject("DeathZone");
		InstantDeathCollider death = zone.AddComponent<InstantDeathCollider>();
		GameObject guarded = Enemy(new Vector3(5f, 0f, 20f));
		GameObject[] enemies = { Enemy(new Vector3(0f, 0f, 20f)), Enemy(new Vector3(1f, 0f, 20f)) };
		EngineHost.Frame();
		// One frame after the zone is set up its y scale is 2.
		Assert.Equal(2f, zone.transform.localScale.y);
		// The protected value starts at 100, and each enemy that gets through the zone takes 25:
		// 100, then 75, then 50.
		HUDControl.ProtectedObjectValue = 100;
		zone.SendMessage("OnTriggerEnter", enemies[0].GetComponent<Collider>());
		EngineHost.Frame();
		// The plain zone destroys the enemy and counts it as a kill.
		Assert.True(enemies[0] == null); Assert.Equal(1, HUDControl.zombieCount); Assert.Equal(75, HUDControl.ProtectedObjectValue);
		// Guarding a friend: an enemy getting through is removed uncounted and hurts the friend.
		death.overrideY = true; death.defendedbj = guarded.GetComponent<CharacterDamage>();
		zone.SendMessage("OnTriggerEnter", enemies[1].GetComponent<Collider>());
		EngineHost.Frame();
		Assert.True(enemies[1] == null); Assert.Equal(1, HUDControl.zombieCount); Assert.Equal(50, HUDControl.ProtectedObjectValue);
		// The guarded character loses 25 of its 100.
		Assert.Equal(75f, death.defendedbj.hitPoints);
		zone.SendMessage("OnTriggerEnter", player);
		Assert.Equal(100f, Player.hitPoints);  // the guarding zone only takes enemies
		death.overrideY = false;
		zone.SendMessage("OnTriggerEnter", player);
		Assert.Equal(0f, Player.hitPoints); Assert.True(HUDControl.missionFailed);  // a second death: no offer
		Assert.Null(hud.transform.Find("SaveMe"));
		Game.NoExceptions();
	}

	[Fact]
	public void Movers_ElevatorAndPlatformShuttle_HomingBulletSlowsTime()
	{
		Game.Launch(wipeSave: true);
		// Makes a named empty transform at a position, used as the movers' end points and the
		// bullet's target.
		Func<string, Vector3, Transform> at = (n, v) => { Transform t = new GameObject(n).transform; t.position = v; return t; };
		MovingElevator lift = new GameObject("Lift").AddComponent<MovingElevator>();
		// The lift is given only pointB; its travel is between its start and B.
		lift.pointB = at("Bottom", new Vector3(0f, -5f, 0f)); lift.speed = 0.1f;
		MovingPlatform deck = new GameObject("Deck").AddComponent<MovingPlatform>();
		deck.pointA = at("A", Vector3.zero); deck.pointB = at("B", new Vector3(0f, 0f, 5f)); deck.speed = 0.1f;
		float lo = 0, hi = 0, back = 0, front = 0;
		// Runs 300 frames and records how far each mover goes in each direction.
		for (int i = 0; i < 300; i++)
		{
			EngineHost.Frame();
			lo = Math.Min(lo, lift.transform.position.y); hi = Math.Max(hi, lift.transform.position.y);
			back = Math.Min(back, deck.transform.position.z); front = Math.Max(front, deck.transform.position.z);
			// Each frame the deck's x must be the negative of its z to three places.
			Assert.Equal(-deck.transform.position.z, deck.transform.position.x, 3);
		}
		// The lift reaches 0.1 to 0.21 above its start and 0 to 0.21 below B; the deck overshoots
		// its ends by the same bounds.
		Assert.InRange(hi, 0.1f, 0.21f); Assert.InRange(lo, -5.21f, -5f);  // up just past the start, down just past B
		Assert.InRange(front, 5f, 5.21f); Assert.InRange(back, -0.21f, 0f);

		Transform target = at("Target", new Vector3(10f, 0f, 0f));
		GameObject shot = new GameObject("ACBullet");
		shot.AddComponent<Rigidbody>().useGravity = false;
		shot.AddComponent<ACbullet>().targetLocked = target;
		// Adding the homing bullet drops the time scale to 0.01 at once.
		Assert.Equal(0.01f, Time.timeScale);
		EngineHost.RunSeconds(4f);
		// After 4 s it flies at 100 along x toward the target at x = 10, nose first.
		Assert.Equal(100f, shot.GetComponent<Rigidbody>().velocity.x, 3);
		Assert.Equal(1f, shot.transform.forward.x, 3);
		// The copy is activated before the original is turned off, so one homing bullet is always
		// in flight until the copy is turned off too.
		GameObject second = Object.Instantiate(shot);
		second.SetActive(true);
		shot.SetActive(false);
		Assert.Equal(0.01f, Time.timeScale);  // slow while any homing bullet flies
		second.SetActive(false);
		Assert.Equal(1f, Time.timeScale);
		Game.NoExceptions();
	}

	// ---- job 23: camera and markers ----
	[Fact]
	public void Camera_FollowsThePlayerAtEyeHeight_ShowsTheBodyLookingDown_DipsOnLanding()
	{
		PlayerScene();
		Transform cam = Camera.main.transform;
		CameraKick kick = cam.GetComponent<CameraKick>();
		EngineHost.RunSeconds(1f);
		// After one second the camera sits within 0.05 of a point 1.6 above the player, at the
		// same position as its parent.
		Assert.True(Vector3.Distance(Player.transform.position + new Vector3(0f, 1.6f, 0f), cam.position) < 0.05f);
		Assert.Equal(cam.position, cam.parent.position);
		Assert.False(kick.visibleBody.activeSelf);
		cam.localEulerAngles = new Vector3(85f, 0f, 0f);  // looking down (the rig eases it back a little each frame)
		EngineHost.Frame();
		// At 85 degrees down the body shows; at 40 it is hidden again.
		Assert.True(kick.visibleBody.activeSelf);
		cam.localEulerAngles = new Vector3(40f, 0f, 0f);
		EngineHost.Frame();
		Assert.False(kick.visibleBody.activeSelf);

		FPSRigidBodyWalker walker = Player.GetComponent<FPSRigidBodyWalker>();
		Ironsights sights = Player.GetComponent<Ironsights>();
		// Half a second with a fall distance of 5 and then a landing at 0. Over the next 12 frames
		// jumpAmt must dip to between −0.05 and −0.02 and then be back at 0.
		walker.fallingDistance = 5f; EngineHost.RunSeconds(0.5f);
		walker.fallingDistance = 0f;
		float dip = 0;
		for (int i = 0; i < 12; i++) { EngineHost.Frame(); dip = Math.Min(dip, sights.jumpAmt); }
		Assert.InRange(dip, -0.05f, -0.02f);
		Assert.Equal(0f, sights.jumpAmt);

		// A character with lookAtObject turns to a "Flesh" target in view, or away from it when inverted.
		GameObject enemy = Enemy(new Vector3(0f, 0f, 8f));
		GameObject looker = new GameObject("Looker");
		// The looker has a skinned mesh child, so it only picks targets in view, and the enemy at
		// z = 8 is not in view at first.
		looker.transform.position = new Vector3(-5f, 0f, 3f);
		new GameObject("Mesh").AddComponent<SkinnedMeshRenderer>().transform.SetParent(looker.transform, false);
		lookAtObject look = looker.AddComponent<lookAtObject>();
		EngineHost.RunSeconds(0.2f);
		Assert.True(look.target == null);  // still out of view
		enemy.transform.position = new Vector3(5f, 0f, 25f);
		EngineHost.RunSeconds(0.3f);
		Assert.True(enemy.transform == look.target);
		// From the looker at (−5, 0, 3) to the enemy at (5, 0, 25) the direction is (10, 0, 22);
		// the looker must face it within about 8 degrees.
		Assert.True(Vector3.Dot(looker.transform.forward, new Vector3(10f, 0f, 22f).normalized) > 0.99f);
		look.inverted = true; EngineHost.Frame();
		// Inverted, it faces the opposite way, (−10, 0, −22).
		Assert.True(Vector3.Dot(looker.transform.forward, new Vector3(-10f, 0f, -22f).normalized) > 0.99f);
		lookAtObject plain = new GameObject("PlainLooker").AddComponent<lookAtObject>();  // no mesh: any target, seen or not
		EngineHost.RunSeconds(0.3f);
		Assert.True(enemy.transform == plain.target);
		Game.NoExceptions();
	}

	[Fact]
	public void Markers_HudPanelAndIndicatorTrackTheirTargetOnScreen()
	{
		HUDControl hud = PlayerScene();
		// hudpanel: shows while the boss is out of view, held inside the screen.
		GameObject boss = EngineHost.CreatePrefab("mec_Mortimer");
		new GameObject("Mesh").AddComponent<SkinnedMeshRenderer>().transform.SetParent(boss.transform, false);
		GameObject marker = new GameObject("BossMarker");
		marker.AddComponent<RectTransform>(); Image markImg = marker.AddComponent<Image>();
		marker.transform.SetParent(hud.transform, false);
		marker.AddComponent<hudpanel>();
		EngineHost.RunSeconds(1.5f);  // no boss yet: the marker keeps looking
		// The boss is spawned 20 units behind the origin at eye height, where the marker is
		// expected to find it and show.
		Transform bossNow = Object.Instantiate(boss, new Vector3(0f, 1.6f, -20f), Quaternion.identity).transform;
		EngineHost.RunSeconds(3f);
		Assert.True(markImg.enabled);
		Vector3 p = marker.transform.position;
		// While shown, the marker is held inside the screen rectangle.
		Assert.InRange(p.x, 0f, Screen.width); Assert.InRange(p.y, 0f, Screen.height);
		// Ten units in front of the camera the boss is in view, and the marker hides.
		bossNow.position = Camera.main.transform.position + Camera.main.transform.forward * 10f;
		EngineHost.Frame();
		Assert.False(markImg.enabled);

		// Indicator: the target sprite on a target in the screen's centre, the edge arrow when off screen.
		GameObject sprite = EngineHost.CreatePrefab("TargetSprite"); sprite.AddComponent<RectTransform>();
		GameObject arrow = EngineHost.CreatePrefab("ArrowSprite"); arrow.AddComponent<RectTransform>();
		GameObject enemy = Enemy(Camera.main.transform.position + Camera.main.transform.forward * 12f);
		// The Indicator is added and given its sprites while the enemy is inactive, and it starts
		// working once the enemy is active again.
		enemy.SetActive(false);
		Indicator ind = enemy.AddComponent<Indicator>();
		ind.TargetSprite = sprite.AddComponent<Image>(); ind.OffScreenSprite = arrow.AddComponent<Image>(); ind.displayOffscreen = true;
		enemy.SetActive(true);
		EngineHost.RunSeconds(0.2f);
		Transform shown = hud.transform.Find("TargetSprite(Clone)"), edge = hud.transform.Find("ArrowSprite(Clone)");
		// A target straight ahead projects to the screen centre, and the sprite not in use is
		// parked at (−100, −100).
		Assert.Equal(new Vector2(Screen.width / 2f, Screen.height / 2f), (Vector2)shown.position);
		Assert.Equal(new Vector2(-100f, -100f), (Vector2)edge.position);
		// 30 to the right and 2 forward is off screen to the right, so the arrow is held 20 pixels
		// in from the right edge at the target's height.
		enemy.transform.position = Camera.main.transform.position + Camera.main.transform.right * 30f + Camera.main.transform.forward * 2f;
		EngineHost.Frame();
		Assert.Equal(new Vector2(Screen.width - 20f, Screen.height / 2f), (Vector2)edge.position);  // level with the target
		Assert.Equal(new Vector2(-100f, -100f), (Vector2)shown.position);
		// Behind the camera and to its right: the flipped projection places the arrow.
		enemy.transform.position = Camera.main.transform.position - Camera.main.transform.forward * 10f + Camera.main.transform.right * 20f;
		EngineHost.Frame();
		// Behind the camera WorldToScreenPoint mirrors x, so the arrow is expected at −x, which
		// must lie inside the 20-pixel margins.
		Vector3 behind = Camera.main.WorldToScreenPoint(enemy.transform.position);
		Assert.InRange(-behind.x, 20f, Screen.width - 20f);
		Assert.Equal(-behind.x, edge.position.x, 2);
		enemy.SetActive(false);
		// Deactivating the enemy destroys both HUD copies.
		Assert.True(shown == null && edge == null);  // taken off the HUD
		enemy.SetActive(true);
		EngineHost.Frame();
		// Reactivating it creates the edge arrow again.
		Assert.NotNull(hud.transform.Find("ArrowSprite(Clone)"));
		Game.NoExceptions();
	}

	[Fact]
	public void FoliageRustlesForBodies_AndScreenTransitionsRunOnRealTime()
	{
		PlayerScene();
		// The rustle clip comes from the player's Footsteps, and the bush is expected to play it.
		Player.GetComponent<Footsteps>().foliageRustles = new[] { AudioClip.Create("Rustle", 100, 1, 100, false) };
		FoliageRustle bush = new GameObject("Bush").AddComponent<FoliageRustle>();
		GameObject passer = new GameObject("Passer"); Collider body = passer.AddComponent<BoxCollider>();
		EngineHost.Frame();
		AudioSource fx = bush.GetComponent<AudioSource>();
		bush.gameObject.SendMessage("OnTriggerEnter", body);
		Assert.False(fx.isPlaying);  // not a player or an NPC
		// The same collider on layer 11 makes the bush play the Rustle clip.
		passer.layer = 11;
		bush.gameObject.SendMessage("OnTriggerEnter", body);
		Assert.True(fx.isPlaying); Assert.Equal("Rustle", fx.clip.name);

		ScreenManager screens = GameObject.Find("_GamePrefs").GetComponent<ScreenManager>();
		SimpleBlit blit = Camera.main.gameObject.AddComponent<SimpleBlit>();
		Time.timeScale = 0.25f;  // slow motion does not slow the film
		// FilmStart sets the cutoff to 1. It reads 0.625 after 0.75 s and 0.25 after 1.75 s, the
		// same steps as at normal speed even with the time scale at 0.25.
		blit.FilmStart();
		Assert.Equal(1f, screens.screenBlit.GetFloat("_Cutoff"));
		EngineHost.RunSeconds(0.75f);
		Assert.Equal(0.625f, screens.screenBlit.GetFloat("_Cutoff"), 2);
		EngineHost.RunSeconds(1f);
		Assert.Equal(0.25f, screens.screenBlit.GetFloat("_Cutoff"), 3);
		// FilmWin drives the win transition, which reads 0.5 after 2 s.
		blit.FilmWin();
		EngineHost.RunSeconds(2f);
		Assert.Equal(0.5f, screens.winTransition.GetFloat("_Cutoff"), 2);
		// FilmStop drives the die transition, which reads 1 after 4 s.
		blit.FilmStop();
		EngineHost.RunSeconds(4f);
		Assert.Equal(1f, screens.dieTransition.GetFloat("_Cutoff"), 3);
		Game.NoExceptions();
	}
}
