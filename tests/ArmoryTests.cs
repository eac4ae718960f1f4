/*
 * Plays the armory and the weapon trial through the game's own scenes: each test launches the
 * game, presses buttons by object name through GameScenes.Press, advances the engine host by
 * frames or seconds, then reads GamePrefs, PlayerPrefs and which objects are shown. Armory gives
 * the tests a known start by wiping the save, closing the first launch's reward and opening the
 * armory before setting the balances. Persistence is checked by calling Game.Launch again without
 * a wipe and reading the values back. Each test ends by calling Game.NoExceptions.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 11 to 14: the armory (weapon shop, weapon list, inventory) and the weapon trial with
/// its special offer, from the start's _MasterLevel scene tapped as a player would; then the rules.</summary>
public class ArmoryTests
{
	static GameObject Obj(string name) { return GameObject.Find(name); }
	static T Get<T>(string name) where T : Component { return Obj(name).GetComponent<T>(); }
	static string Text(string name) { return Get<Text>(name).text; }
	/// <summary>
	/// An object counts as shown when Find returns it, so a null result is read as hidden.
	/// </summary>
	static bool Shown(string name) { return Obj(name) != null; }
	/// <summary>
	/// A name with no active button fails the test with that name; the ten frames after each press
	/// let the game react before the next press or assertion.
	/// </summary>
	static void Tap(params string[] names)
	{
		foreach (string n in names) { Assert.True(GameScenes.Press(n), "no active button " + n); EngineHost.RunFrames(10); }
	}
	// A fresh save (the first launch's daily reward closed), the armory open, the balances given.
	static void Armory(int gold = 0, int money = 0)
	{
		Game.Launch(wipeSave: true);
		Tap("RewardClose", "MapButton0", "EquipButton");
		// The balances are written after the taps, so they, and not the fresh save's starting
		// values, decide each purchase in the test.
		GamePrefs.gold = gold; GamePrefs.money = money;
	}
	static weaponSetup Row(int n) { return Get<weaponSetup>("WeaponSetup" + n); }

	// ---- one test per job ----

	[Fact]
	public void Job11_WeaponShop_BuyForGoldThroughConfirmation_EquipsAsMain_SavesAndWritesKeysOnLeaving()
	{
		// Weapon1 costs 20 gold, as the confirmation text shows, so 100 gold ends at 80.
		Armory(gold: 100, money: 5000);
		Tap("SelectWeapon1");
		Assert.Equal("Weapon1", Row(1).Tittle.text);
		Assert.True(Shown("BuyPanel")); Assert.False(Shown("EquipPanel"));
		Assert.Equal("1/5", Text("Damage"));
		Assert.False(Shown("UpgradeButtons"));
		Tap("BuyGold");
		Assert.Equal("Purchase Weapon1 for 20 ", Text("BuyConfirmation/Text"));
		Assert.Equal("Gold", Get<Image>("BuyConfirmation/Currency").sprite.name);
		// BuyGold only opens the confirmation; nothing is charged until ConfirmBuy.
		Assert.Equal(100, GamePrefs.gold);
		Tap("ConfirmBuy");
		Assert.False(Shown("BuyConfirmation"));
		Assert.Equal(80, GamePrefs.gold);
		Assert.True(GamePrefs.OwnedWeapons[1]);
		Assert.Equal(1, GamePrefs.currentWeapon1);
		Assert.False(Shown("BuyPanel")); Assert.False(Shown("EquipPanel"));
		Assert.True(Shown("UpgradeButtons"));
		// Buying writes the damage key at once, while the fire-rate key stays absent until the
		// armory is left for a mission.
		Assert.Equal(150f, PlayerPrefs.GetFloat("_damage"));
		Assert.False(PlayerPrefs.HasKey("_firerate"));

		// One fire-rate upgrade paid in money brings the shown rate to 0.25.
		Tap("Upgrade2", "UpgradeForMoney");
		Assert.Equal("0.25", Text("FireRate"));

		// The next mission's main weapon fires with the saved upgrades: a shot every 0.25 s.
		Tap("PlayButton");
		// Eight seconds covers loading the mission, after which the leaving-time keys and the
		// equipped main weapon are checked.
		EngineHost.RunSeconds(8);
		Assert.Equal(0.25f, PlayerPrefs.GetFloat("_firerate"));
		Assert.Equal(10, PlayerPrefs.GetInt("_ammoSlot"));
		Assert.True(GamePrefs.handgun1);
		WeaponBehavior main = Get<PlayerWeapons>("FPS Weapons").CurrentWeaponBehaviorComponent;
		Assert.Equal("Weapon1", main.name);
		Assert.Equal(PlayerPrefs.GetFloat("_damage"), main.damage); Assert.Equal(10, main.bulletsPerClip);
		Assert.True(GameScenes.Press("FireButton"));
		// Fire is held and each frame sampled: a rise in bulletsFiredLastMission marks a shot and
		// its Time.time is kept, for at most 60 frames or until two shots are seen.
		var shots = new List<float>();
		for (int f = 0; f < 60 && shots.Count < 2; f++)
		{
			int fired = currentMissionValues.bulletsFiredLastMission;
			EngineHost.Frame();
			if (currentMissionValues.bulletsFiredLastMission > fired) shots.Add(Time.time);
		}
		// The upper bound of 0.29 allows the second shot to fall on a frame just after the 0.25 s
		// mark.
		Assert.InRange(shots[1] - shots[0], 0.25f, 0.29f);

		// A relaunch without a wipe reloads from the save, so ownership, gold and the main weapon
		// must have been stored.
		Game.Launch();
		Assert.True(GamePrefs.OwnedWeapons[1]);
		Assert.Equal(80, GamePrefs.gold);
		Assert.Equal(1, GamePrefs.currentWeapon1);
		Game.NoExceptions();
	}

	[Fact]
	public void Job12_WeaponList_SelectBuyUpgradeEquipMainAndBackup()
	{
		Armory();
		Tap("WeaponListButton");
		// Half a second lets the list open and show the first entry's stats.
		EngineHost.RunSeconds(0.5f);
		Assert.Equal("Weapon0", Text("WeaponListStats/name"));
		Tap("WeaponListItem5");
		EngineHost.RunSeconds(0.5f);
		Assert.Equal(5, GamePrefs.currentWeaponList);
		Assert.Equal("Weapon5", Text("WeaponListStats/name"));
		Assert.Equal("20", Text("c1"));
		Assert.True(Shown("WeaponListStats/Buy")); Assert.False(Shown("WeaponListStats/Upgrade")); Assert.False(Shown("WeaponListStats/Equip"));
		PlayerWeapons pw = Get<PlayerWeapons>("ArmoryWeapons");
		WeaponBehavior w5 = pw.weaponOrder[5].GetComponent<WeaponBehavior>();
		Tap("WeaponListStats/Buy");
		Assert.True(w5.haveWeapon);
		// The item is tapped again after buying so that the stats show the owned weapon with
		// Upgrade and Equip in place of Buy.
		Tap("WeaponListItem5");
		EngineHost.RunSeconds(0.5f);
		Tap("WeaponListStats/Upgrade");
		EngineHost.RunSeconds(0.5f);
		Assert.Equal("30", Text("c1")); Assert.Equal("35", Text("c3")); Assert.Equal("105", Text("c5"));
		Assert.False(Shown("WeaponListStats/Buy")); Assert.True(Shown("WeaponListStats/Upgrade")); Assert.True(Shown("WeaponListStats/Equip"));
		Tap("WeaponListStats/Equip");
		// Equip sets the main weapon in three places: GamePrefs, the armory's PlayerWeapons and
		// the firstWeapon key.
		Assert.Equal(5, GamePrefs.currentWeapon1); Assert.Equal(5, pw.firstWeapon); Assert.Equal(5, PlayerPrefs.GetInt("firstWeapon"));
		Assert.Equal("Weapon5", Get<Image>("PrimaryWeapon").sprite.name);
		Tap("WeaponListItem2");
		EngineHost.RunSeconds(0.5f);
		// EquipBackup changes only the backup, so the main stays at 5.
		Tap("WeaponListStats/EquipBackup");
		Assert.Equal(2, GamePrefs.currentWeapon2); Assert.Equal(2, pw.backupWeapon); Assert.Equal(2, PlayerPrefs.GetInt("backupWeapon"));
		Assert.Equal(5, GamePrefs.currentWeapon1);
		Game.NoExceptions();
	}

	[Fact]
	public void Job13_Inventory_BuyAutoEquips_SlotPickerEquips_SavesOnClose()
	{
		// Item5 costs 5 gold and Item3 500 money, so the balances end at 5 and 0.
		Armory(gold: 10, money: 500);
		// The first item bought goes into the empty slot 1 by itself, so no Equip button is shown
		// for it.
		Tap("Item5BuyGold");
		Assert.Equal(5, GamePrefs.gold);
		Assert.Equal(1, GamePrefs.InventoryList[5]);
		Assert.Equal(5, GamePrefs.inventorySlot1);
		Assert.Equal("Grenade", Text("Slot1Name")); Assert.Equal("1", Text("Slot1Quantity"));
		Assert.False(Shown("Item5Equip"));
		// Buying Item3 with money puts it in slot 1 in place of Item5.
		Tap("Item3BuyMoney");
		Assert.Equal(0, GamePrefs.money);
		Assert.Equal(3, GamePrefs.inventorySlot1);
		Assert.Equal("Item3", Text("Slot1Name"));
		// Reopening the armory shows Item5's Equip button again; the slot picker puts it back in
		// slot 1, closes, and writes the slot key at once.
		Tap("ArmoryClose", "EquipButton", "Item5Equip");
		Assert.True(Shown("SlotPanel"));
		Tap("SlotPanel/Slot1");
		Assert.False(Shown("SlotPanel"));
		Assert.Equal(5, GamePrefs.inventorySlot1);
		Assert.Equal(5, PlayerPrefs.GetInt("inventorySlot1"));
		// The inventory count is changed in memory only; closing the armory does not store it at
		// once, but within 2.5 seconds the SAVE line is logged and the stored array holds 51.
		GamePrefs.InventoryList[5] = 51;
		Tap("ArmoryClose");
		Assert.NotEqual(51, PlayerPrefsX.GetIntArray("InventoryList")[5]);
		EngineHost.RunSeconds(2.5f);
		Assert.Contains("SAVE", EngineHost.Log);
		Assert.Equal(51, PlayerPrefsX.GetIntArray("InventoryList")[5]);
		Assert.Contains(EngineHost.Log, l => l.StartsWith("Achievement ACHIEVEMENT_ID_PLACEHOLDER_1 100% reported"));
		Assert.DoesNotContain(EngineHost.Log, l => l.StartsWith("Achievement ACHIEVEMENT_ID_PLACEHOLDER_2"));
		Game.NoExceptions();
		// After the relaunch all three values come from the save.
		Game.Launch();
		Assert.Equal(5, GamePrefs.gold); Assert.Equal(0, GamePrefs.money); Assert.Equal(51, GamePrefs.InventoryList[5]);
	}

	[Fact]
	public void Job14_WeaponTrial_StartsTheTestRange_ReturnOffersHalfPrice_BuyOwnsIt()
	{
		Game.Launch(wipeSave: true);
		Tap("RewardClose");
		// On a fresh save the trial offers Weapon4, the same as an expired-trial count of 0 in the
		// rotation theory below.
		Assert.Equal("Weapon available for testing", Text("WeaponTrial/Title"));
		Assert.Equal("Weapon4", Text("WeaponTrial/WeaponName"));
		Assert.Equal(4, GamePrefs.currentWeaponToTest);
		// Starting the trial switches the state to TestWeapon and stores the countdown key before
		// the range loads.
		Tap("TestWeaponButton");
		Assert.Equal(GamePrefs.GameState.TestWeapon, GamePrefs._gameState);
		Assert.True(PlayerPrefs.HasKey("timerCountdown"));
		EngineHost.RunSeconds(8);
		// In the range the player and the TestMission clone exist, the menu panels do not, and
		// only the trial weapon is active.
		Assert.True(Shown("FPS Player")); Assert.True(Shown("TestMission(Clone)")); Assert.False(Shown("ScreenPanels"));
		Assert.Equal("Weapon4", Get<PlayerWeapons>("FPS Weapons").CurrentWeaponBehaviorComponent.name);
		Assert.True(Shown("Weapon4")); Assert.False(Shown("Weapon0"));

		GamePrefs.gold = 30;
		Get<ScreenManager>("_GamePrefs").LoadMaster();  // as the HUD's trial timer does when it runs out
		// Three seconds let the master scene return and open the special offer.
		EngineHost.RunSeconds(3);
		Assert.True(Shown("SpecialOfferPanel")); Assert.True(Shown("OfferStats"));
		// The offer halves the price from 50 to 25, so 30 gold ends at 5.
		Assert.Equal("Weapon4", Text("OfferName")); Assert.Equal("50", Text("OldPrice")); Assert.Equal("25", Text("NewPrice"));
		Assert.Equal("Special offer", Text("WeaponTrial/Title"));
		Tap("OfferBuy");
		Assert.Equal(5, GamePrefs.gold);
		Assert.True(GamePrefs.OwnedWeapons[4]);
		Assert.False(Shown("SpecialOfferPanel"));
		Game.Launch();
		Assert.True(GamePrefs.OwnedWeapons[4]); Assert.Equal(5, GamePrefs.gold);
		Game.NoExceptions();
	}

	// ---- the rules ----

	[Fact]
	public void Purchases_ChargeOnlyWhenTheBalanceCovers_ElseOpenTheShopPanel()
	{
		// Every failing purchase below must leave the balance and ownership unchanged and open
		// MoreGold or MoreMoney instead.
		Armory(gold: 39, money: 3999);
		Tap("SelectWeapon3", "BuyGold", "ConfirmBuy");
		Assert.True(Shown("MoreGold")); Assert.Equal(39, GamePrefs.gold); Assert.False(GamePrefs.OwnedWeapons[3]);
		Tap("MoreGoldClose", "BuyMoney", "ConfirmBuy");
		Assert.True(Shown("MoreMoney")); Assert.Equal(3999, GamePrefs.money); Assert.False(GamePrefs.OwnedWeapons[3]);
		Assert.True(Shown("BuyPanel"));
		// Unlocking slot 2 costs 100 gold (see the slot test), so 39 gold opens MoreGold and the
		// unlock button stays.
		Tap("MoreMoneyClose", "UnlockSlot2", "ConfirmBuy");
		Assert.True(Shown("MoreGold")); Assert.False(GameSettings.slot2Unlock); Assert.True(Shown("UnlockSlot2"));
		// 4 gold is one short of Item5's price of 5, so nothing is bought or put in a slot.
		GamePrefs.gold = 4;
		Tap("MoreGoldClose", "Item5BuyGold");
		Assert.True(Shown("MoreGold")); Assert.Equal(0, GamePrefs.InventoryList[5]); Assert.Equal(0, GamePrefs.inventorySlot1);
		GamePrefs.money = 499;
		Tap("MoreGoldClose", "Item5BuyMoney");
		Assert.True(Shown("MoreMoney")); Assert.Equal(0, GamePrefs.InventoryList[5]); Assert.Equal(499, GamePrefs.money);
		GamePrefs.OwnedWeapons[3] = true; GamePrefs.money = 4999;
		// Weapon4 is selected before Weapon3 so that Weapon3 is selected afresh after its flag is
		// set by hand; its first fire-rate upgrade costs 5000 money, so 4999 fails.
		Tap("MoreMoneyClose", "SelectWeapon4", "SelectWeapon3", "Upgrade2", "UpgradeForMoney");
		Assert.True(Shown("MoreMoney")); Assert.Equal(4999, GamePrefs.money); Assert.Equal(0, GamePrefs.WeaponUpgrades2[3]);
		// Exactly the price is enough.
		GamePrefs.gold = 60;
		// Weapon5 costs 60 gold, so a balance of exactly 60 buys it and ends at 0.
		Tap("MoreMoneyClose", "SelectWeapon5", "BuyGold", "ConfirmBuy");
		Assert.Equal(0, GamePrefs.gold); Assert.True(GamePrefs.OwnedWeapons[5]); Assert.False(Shown("MoreGold"));
		Game.NoExceptions();
	}

	/// <summary>
	/// Each row gives mode, weapon, unlockedNonGold, unlockedGoldOnly, current main, current
	/// backup, then the expected owned and equip-panel results; nonGold owns weapon 3 but not 12,
	/// goldOnly owns 12 but not 3, weapon 10 is owned only in world4, weapon 7 is owned in
	/// SniperMission without Equip, and a weapon set as main hides Equip in a standard mission but
	/// not in a sniper mission, while one set as backup hides it.
	/// </summary>
	[Theory]
	[InlineData(GamePrefs.GameState.StandardMission, 3, 1, 0, 0, 0, true, true)]
	[InlineData(GamePrefs.GameState.StandardMission, 12, 1, 0, 0, 0, false, false)]
	[InlineData(GamePrefs.GameState.StandardMission, 12, 0, 1, 0, 0, true, true)]
	[InlineData(GamePrefs.GameState.StandardMission, 3, 0, 1, 0, 0, false, false)]
	[InlineData(GamePrefs.GameState.StandardMission, 10, 0, 0, 0, 0, false, false)]
	[InlineData(GamePrefs.GameState.world4, 10, 0, 0, 0, 0, true, true)]
	[InlineData(GamePrefs.GameState.SniperMission, 7, 0, 0, 0, 0, true, false)]
	[InlineData(GamePrefs.GameState.StandardMission, 3, 1, 0, 3, 0, true, false)]
	[InlineData(GamePrefs.GameState.SniperMission, 3, 1, 0, 3, 0, true, true)]
	[InlineData(GamePrefs.GameState.StandardMission, 3, 1, 0, 0, 3, true, false)]
	public void Ownership_PerUnlockAndMode_DecidesBuyOrEquip(GamePrefs.GameState mode, int weapon, int nonGold, int goldOnly, int main, int backup, bool owned, bool equip)
	{
		Armory();
		// The mode, unlocks and current weapons are set before the row is tapped, so the selection
		// is made with them in place.
		GamePrefs._gameState = mode; GamePrefs.unlockedNonGold = nonGold; GamePrefs.unlockedGoldOnly = goldOnly;
		GamePrefs.currentWeapon1 = main; GamePrefs.currentWeapon2 = backup;
		Tap("SelectWeapon" + weapon);
		Assert.Equal(owned, Row(weapon).weaponBought);
		Assert.Equal(!owned, Shown("BuyPanel"));
		Assert.Equal(equip, Shown("EquipPanel"));
		Assert.Equal(owned, Shown("UpgradeButtons"));
		Game.NoExceptions();
	}

	[Fact]
	public void Equip_GoesToMainWhilePrimaryIsChosen_ElseToBackup_AlwaysBackupInSniperMode()
	{
		Armory();
		GamePrefs.OwnedWeapons[3] = GamePrefs.OwnedWeapons[4] = GamePrefs.OwnedWeapons[5] = true;
		// With the primary slot chosen, Equip sets the main weapon and writes currentWeapon1.
		Tap("SelectWeapon3", "Equip");
		Assert.Equal(3, GamePrefs.currentWeapon1); Assert.Equal(3, PlayerPrefs.GetInt("currentWeapon1"));
		// After BackupSlot, Equip fills the backup and writes its own damage key, leaving the main
		// at 3.
		Tap("BackupSlot", "SelectWeapon4", "Equip");
		Assert.Equal(4, GamePrefs.currentWeapon2); Assert.Equal(4, PlayerPrefs.GetInt("currentWeapon2"));
		Assert.Equal(150f, PlayerPrefs.GetFloat("_damageBackup")); Assert.Equal(3, GamePrefs.currentWeapon1);
		GamePrefs._gameState = GamePrefs.GameState.SniperMission;
		// In SniperMission, Equip fills the backup even though PrimarySlot is chosen.
		Tap("PrimarySlot", "SelectWeapon5", "Equip");
		Assert.Equal(5, GamePrefs.currentWeapon2); Assert.Equal(3, GamePrefs.currentWeapon1);
		Game.NoExceptions();
	}

	[Fact]
	public void Upgrades_FollowThePriceLadder_AreSaved_AndTechStopsAtTheCap()
	{
		Armory(gold: 1000, money: 10000);
		GamePrefs.OwnedWeapons[3] = true;
		// The first fire-rate level is sold only for money (5000), the next two only for gold (50,
		// then 200).
		Tap("SelectWeapon3", "Upgrade2");
		Assert.False(Shown("UpgradeForGold")); Assert.Equal(5000.ToString("N"), Text("PriceMoney"));
		Tap("UpgradeForMoney");
		Assert.Equal(5000, GamePrefs.money); Assert.Equal("0.25", Text("FireRate"));
		Tap("Upgrade2");
		Assert.False(Shown("UpgradeForMoney")); Assert.Equal("50", Text("PriceGold"));
		Tap("UpgradeForGold");
		Tap("Upgrade2");
		Assert.Equal("200", Text("PriceGold"));
		Tap("UpgradeForGold");
		// 1000 - 50 - 200 = 750 gold, and after three levels the shown rate is 0.15.
		Assert.Equal(750, GamePrefs.gold); Assert.Equal("0.15", Text("FireRate"));
		Assert.Equal(3, GamePrefs.WeaponUpgrades2[3]); Assert.Equal(3, PlayerPrefsX.GetIntArray("WeaponUpgrades2")[3]);
		// Tech level (shared): 100 * 1.3^(level + 3) rounded down to 50 in money, or 10 gold.
		Tap("Upgrade1");
		Assert.True(Shown("UpgradeForMoney")); Assert.True(Shown("UpgradeForGold"));
		// At tech level 1: 100 * 1.3^4 = 285.61, rounded down to a multiple of 50, gives 250.
		Assert.Equal(250f.ToString("N"), Text("PriceMoney")); Assert.Equal("10", Text("PriceGold"));
		Tap("UpgradeForMoney");
		Assert.Equal(4750, GamePrefs.money); Assert.Equal(2, GamePrefs.techLevel); Assert.Equal("2/5", Text("Damage"));
		Tap("Upgrade1");
		// At level 2: 100 * 1.3^5 = 371.29 gives 350; the gold price stays 10, so 750 gold becomes
		// 740.
		Assert.Equal(350f.ToString("N"), Text("PriceMoney"));
		Tap("UpgradeForGold");
		Assert.Equal(740, GamePrefs.gold); Assert.Equal(3, GamePrefs.techLevel);
		GamePrefs.techLevel = 4;
		// With level 4 set by hand and the weapon selected afresh, one more gold upgrade reaches 5
		// of 5 (740 - 10 = 730) and Upgrade1 turns non-interactable.
		Tap("SelectWeapon4", "SelectWeapon3", "Upgrade1", "UpgradeForGold");
		Assert.Equal("5/5", Text("Damage")); Assert.False(Get<Button>("Upgrade1").interactable);
		Game.Launch();
		Assert.Equal(5, GamePrefs.techLevel); Assert.Equal(3, GamePrefs.WeaponUpgrades2[3]); Assert.Equal(730, GamePrefs.gold);
		Game.NoExceptions();
	}

	[Fact]
	public void SlotUnlocks_AreChargedInGold_AndKeptAcrossARelaunch()
	{
		Armory(gold: 300);
		Assert.False(Get<Toggle>("SlotToggle2").interactable);
		Tap("UnlockSlot2");
		Assert.Equal("Unlock slot 2 for 100 ", Text("BuyConfirmation/Text"));
		Tap("ConfirmBuy");
		// Slot 2 costs 100 gold (300 to 200), after which its toggle can be used.
		Assert.Equal(200, GamePrefs.gold); Assert.False(Shown("UnlockSlot2")); Assert.True(Get<Toggle>("SlotToggle2").interactable);
		Game.Launch();
		Assert.True(GameSettings.slot2Unlock); Assert.False(GameSettings.slot3Unlock);
		// After the relaunch the armory is opened again by its taps, so the unlock state shown
		// must come from the save.
		Tap("MapButton0", "EquipButton");
		Assert.False(Shown("UnlockSlot2")); Assert.True(Get<Toggle>("SlotToggle2").interactable); Assert.True(Shown("UnlockSlot3"));
		Tap("UnlockSlot3", "ConfirmBuy");
		// Slot 3 costs the remaining 200 gold.
		Assert.Equal(0, GamePrefs.gold); Assert.False(Shown("UnlockSlot3"));
		Game.Launch();
		Assert.True(GameSettings.slot2Unlock); Assert.True(GameSettings.slot3Unlock);
		Game.NoExceptions();
	}

	[Fact]
	public void AutoEquip_PutsANewItemInTheChosenSlotWhileOneIsEmpty_NeverMovesAnEquippedOne()
	{
		// 325 gold pays both unlocks (100 and 200) and five items at 5 gold each, ending at 0.
		Armory(gold: 325);
		Tap("UnlockSlot2", "ConfirmBuy", "UnlockSlot3", "ConfirmBuy", "Item1BuyGold");
		Assert.Equal(1, GamePrefs.inventorySlot1);
		// SlotToggle2 chooses slot 2 for the next item bought.
		Tap("SlotToggle2", "Item2BuyGold");
		Assert.Equal(2, GamePrefs.inventorySlot2); Assert.Equal(2, PlayerPrefs.GetInt("inventorySlot2"));
		// Buying Item1 again only raises its count to 2; no slot changes.
		Tap("Item1BuyGold");
		Assert.Equal(2, GamePrefs.InventoryList[1]); Assert.Equal(1, GamePrefs.inventorySlot1); Assert.Equal(2, GamePrefs.inventorySlot2);
		Tap("SlotToggle3", "Item3BuyGold");
		Assert.Equal(new[] { 1, 2, 3 }, new[] { GamePrefs.inventorySlot1, GamePrefs.inventorySlot2, GamePrefs.inventorySlot3 });
		// With no empty slot, Item4 stays in the inventory and gets an Equip button.
		Tap("Item4BuyGold");
		Assert.Equal(1, GamePrefs.InventoryList[4]);
		Assert.Equal(new[] { 1, 2, 3 }, new[] { GamePrefs.inventorySlot1, GamePrefs.inventorySlot2, GamePrefs.inventorySlot3 });
		Assert.True(Shown("Item4Equip"));
		Tap("Item4Equip", "SlotPanel/Slot2");
		Assert.Equal(new[] { 1, 4, 3 }, new[] { GamePrefs.inventorySlot1, GamePrefs.inventorySlot2, GamePrefs.inventorySlot3 });
		Assert.Equal(0, GamePrefs.gold);
		Assert.Equal("Turret", Text("Slot2Name"));
		GamePrefs.InventoryList[4] = 0;  // the turret used up: reopened, its slot is empty
		// Reopening the armory clears slot 2 because Item4's count is 0.
		Tap("ArmoryClose", "EquipButton");
		Assert.Equal(0, GamePrefs.inventorySlot2);
		Assert.NotEqual("Turret", Text("Slot2Name"));
		Game.NoExceptions();
	}

	/// <summary>
	/// A relaunch picks the trial weapon from the timerSetCount key; counts 0 and 4 both give
	/// Weapon4.
	/// </summary>
	[Theory]
	[InlineData(0, "Weapon4")]
	[InlineData(2, "Weapon6")]
	[InlineData(3, "Weapon3")]
	[InlineData(4, "Weapon4")]
	public void Trial_RotatesThroughEveryWeaponWithTheExpiredTrialCount(int count, string weapon)
	{
		Game.Launch(wipeSave: true);
		PlayerPrefs.SetInt("timerSetCount", count); PlayerPrefs.Save();
		Game.Launch();
		Assert.Equal(weapon, Text("WeaponTrial/WeaponName"));
		Game.NoExceptions();
	}

	[Fact]
	public void Trial_WaitStaysInForceAcrossARelaunch_AndOffersTheWeaponInstead_OwnedWeaponsStillPlay()
	{
		Game.Launch(wipeSave: true);
		Tap("RewardClose", "TestWeaponButton");
		string until = PlayerPrefs.GetString("timerCountdown");
		// The countdown is stored as DateTime ticks; starting a trial sets it between 23.9 and 24
		// hours ahead.
		Assert.InRange(new System.DateTime(long.Parse(until)) - System.DateTime.Now, System.TimeSpan.FromHours(23.9), System.TimeSpan.FromHours(24));
		EngineHost.RunSeconds(8);
		Game.Launch();
		Assert.Equal("Special offer", Text("WeaponTrial/Title"));
		// During the wait the trial button stays in the menu in StandardMission and opens the
		// offer at 25 gold instead.
		Tap("TestWeaponButton");
		EngineHost.RunSeconds(8);
		Assert.True(Shown("ScreenPanels")); Assert.False(Shown("FPS Player"));
		Assert.Equal(GamePrefs.GameState.StandardMission, GamePrefs._gameState);
		Assert.True(Shown("SpecialOfferPanel")); Assert.Equal("25", Text("NewPrice"));
		// Opening the offer does not restart the wait.
		Assert.Equal(until, PlayerPrefs.GetString("timerCountdown"));
		Assert.False(GameScenes.Press("MapButton4"));  // no world button leads to the trial's state
		// 24 gold is one short of 25, so MoreGold opens and nothing is charged.
		GamePrefs.gold = 24;
		Tap("OfferBuy");
		Assert.True(Shown("MoreGold")); Assert.Equal(24, GamePrefs.gold); Assert.False(GamePrefs.OwnedWeapons[4]);
		// Once Weapon4 is owned, the trial button loads the range again despite the wait, and the
		// countdown still stays unchanged.
		GamePrefs.OwnedWeapons[4] = true;
		Tap("MoreGoldClose", "SpecialOfferClose", "TestWeaponButton");
		EngineHost.RunSeconds(8);
		Assert.True(Shown("FPS Player"));
		Assert.Equal(until, PlayerPrefs.GetString("timerCountdown"));
		Game.NoExceptions();
	}
}
