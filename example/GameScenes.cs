// The start's scenes (the project holds no scene files): one builder per scene name the scripts load,
// making the named objects they look up and the fields they use, with each button, toggle and slider
// wired to its handler as a scene file would. Sprites, clips, textures and materials are blank.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Register fills the static prefab fields below, and the scene builders it hands to EngineHost
/// read them when a scene is built. Register must therefore run before any of those scenes is
/// built: Master reads the mission sets and zombies, and Player reads fx, the fades, the pause menu
/// and the other prefabs.
/// </summary>
public static class GameScenes
{
	/// <summary>
	/// Weapons sizes every per-weapon array: sprites, armory rows, weapon objects and list entries,
	/// indexed 0 to 16. Missions is the count of mission prefabs in each set, so each set holds
	/// indices 0 to 10.
	/// </summary>
	const int Weapons = 17, Missions = 11;
	/// <summary>
	/// Index 0 is the empty slot. Inventory builds rows only for 1 to 9, while Master converts
	/// every name to a sprite, so sprite i carries item i's name.
	/// </summary>
	static readonly string[] itemNames = { "empty", "Item1", "Item2", "Item3", "Turret", "Grenade", "Item6", "Special ammo", "Item8", "Item9" };
	// Assets (prefabs): made once per Register, as the project's asset files would be.
	static GameObject[] zombies, svi, sniper, world4;
	/// <summary>
	/// Each is made once in Register and shared. Every Player build points the HUD and walker at
	/// these same objects, not at copies made here.
	/// </summary>
	static GameObject test, fadeIn, fadeOut, checkPoint, grenade, turret, water, saveMe, pauseMenu;
	/// <summary>
	/// Keyed by effect name and filled by the loop in Register. Player reads it with the indexer,
	/// so a key that loop never adds would throw KeyNotFoundException there.
	/// </summary>
	static Dictionary<string, GameObject> fx;

	public static void Register()
	{
		// Enemies: tagged "Flesh" (the tag InstantDeathCollider and lookAtObject look for), a body, a helmet and a held prop.
		zombies = new GameObject[5];
		// Five zombies, indices 0 to 4. Mission picks a spawner's prefab from this array by index
		// modulo its length.
		for (int i = 0; i < zombies.Length; i++)
		{
			// The chained assignment stores the prefab in the array and keeps it in z for the
			// setup that follows.
			GameObject z = zombies[i] = EngineHost.CreatePrefab("Zombie" + i);
			z.tag = "Flesh";
			z.AddComponent<BoxCollider>();
			// The damage component's sprite is a blank sprite named like the zombie, for example
			// "Zombie3".
			z.AddComponent<CharacterDamage>().anfas = Spr("Zombie" + i);
			z.AddComponent<AI>(); z.AddComponent<IKcontrol>();
			Obj("Body", z.transform, typeof(SkinnedMeshRenderer));
			// The helmet child sits 1.8 units up in the zombie's local space; the body and prop
			// stay at the local origin.
			Obj("helmet", z.transform, typeof(Rigidbody), typeof(AudioSource), typeof(SphereCollider), typeof(helmet)).transform.localPosition = new Vector3(0f, 1.8f, 0f);
			holdingObject prop = Obj("Prop", z.transform, typeof(Rigidbody), typeof(holdingObject)).GetComponent<holdingObject>();
			// Both hand anchors are children of the prop, so they move with it rather than with
			// the zombie root.
			prop.rightObj = Obj("RightHand", prop.transform).transform; prop.leftObj = Obj("LeftHand", prop.transform).transform;
		}
		// The drone flag is false here and true for the sniper and drone sets, which then carry
		// droneMissionControl. That makes three sets of Missions prefabs each, plus the single
		// test mission.
		svi = MissionSet("Mission", false);
		sniper = MissionSet("SniperMission", true);
		world4 = MissionSet("DroneMission", true);
		test = Mission("TestMission", false);
		fadeIn = EngineHost.CreatePrefab("FadeIn");
		fadeOut = EngineHost.CreatePrefab("FadeOut");
		checkPoint = EngineHost.CreatePrefab("CheckPoint");
		// A trigger collider, so the checkpoint reports overlaps instead of blocking movement.
		checkPoint.AddComponent<BoxCollider>().isTrigger = true;
		checkPoint.AddComponent<checkpoint>();
		grenade = EngineHost.CreatePrefab("Grenade");
		grenade.AddComponent<Rigidbody>();
		turret = EngineHost.CreatePrefab("Turret");
		water = EngineHost.CreatePrefab("Water");
		fx = new Dictionary<string, GameObject>();
		// Each effect gets a "Text" child, but only "Kill" gets a killPref, whose textk is pointed
		// at that child.
		foreach (string n in new[] { "HeadShot", "Kill", "BloodSplat", "MultiKill", "Danger", "MissionFailed", "MissionSuccess", "HealthTutorial" })
		{
			fx[n] = EngineHost.CreatePrefab(n);
			Text t = Txt("Text", fx[n].transform);
			if (n == "Kill") fx[n].AddComponent<killPref>().textk = t;
		}

		saveMe = EngineHost.CreatePrefab("SaveMePanel");
		// The method names are resolved by PersistentCall.Awake on the SaveMe added below. Each
		// must name a public method of SaveMe, or the copy throws when it wakes.
		Widget<Button>(saveMe, "SaveMeVideo", "_ShowRewardVideo");
		Widget<Button>(saveMe, "SaveMeClose", "Close");
		SaveMe sm = saveMe.AddComponent<SaveMe>();
		sm.Sliderbar = Add<Slider>("SaveMeSlider", saveMe.transform);
		// Aim runs after the script is added, giving both stored calls above the SaveMe as their
		// target.
		Aim(saveMe, sm);

		// The in-game pause menu; its calls sit before the script, so the toggles it sets on opening call their handlers.
		pauseMenu = EngineHost.CreatePrefab("PauseMenu");
		// The handlers are given by name and later looked up on OptionsControl. Toggle values
		// reach them as bool unless a handler's parameter accepts the Toggle itself.
		Toggle af = Widget<Toggle>(pauseMenu, "PauseAutoFire", "AUTOFIRE"), mu = Widget<Toggle>(pauseMenu, "PauseMusic", "_music");
		Toggle gore = Widget<Toggle>(pauseMenu, "PauseGore", "goreF"), dbg = Widget<Toggle>(pauseMenu, "PauseDebug", "_debug");
		// Sensitivity slider values reach changeSensitivity through the stored call, as the float
		// value or as the slider.
		Slider sens = Widget<Slider>(pauseMenu, "Sensitivity", "changeSensitivity");
		Widget<Button>(pauseMenu, "Resume", "ResumeGame");
		Widget<Button>(pauseMenu, "PauseUnlock", "_unlock");
		Widget<Button>(pauseMenu, "PauseDelete", "_DELETEPREFS");
		OptionsControl oc = pauseMenu.AddComponent<OptionsControl>();
		// The same widgets that carry stored calls are also handed to OptionsControl, so the
		// script can set them as well as be called by them.
		oc.inGameMenu = true; oc.autoFireButton = af; oc.music = mu; oc.gore = gore; oc.debugOb = dbg; oc.slider = sens;
		// The slider's default minValue stays 0, so sensitivity ranges from 0 to 10.
		sens.maxValue = 10f;
		// These widgets are only referenced by the script and have no stored call, so changing
		// them invokes nothing.
		oc.soundButton = Add<Toggle>("PauseSound", pauseMenu.transform);
		oc.aliasing = Add<Toggle>("PauseAliasing", pauseMenu.transform);
		oc.Tonemapping = Add<Toggle>("PauseTonemapping", pauseMenu.transform);
		oc.SensitivitText = Txt("SensitivityText", pauseMenu.transform);
		// One Aim call targets every PersistentCall on the pause menu, including the seven stored
		// by the Widget calls above.
		Aim(pauseMenu, oc);

		EngineHost.RegisterScene("_MasterLevel", Master);
		EngineHost.RegisterScene("LoadingScreen", Loading);
		EngineHost.RegisterScene("Player", Player);
		// With 4 points from 10, the route is Point1 to Point4 at z = 10, 20, 30 and 40.
		EngineHost.RegisterScene("CityHuge", () => Environment(4, 10f));
		// With 2 points from 0, the route is Point1 at z = 0 and Point2 at z = 10.
		EngineHost.RegisterScene("TESTRANGE", () => Environment(2, 0f));
	}

	/// <summary>Taps the active Button or Toggle on the active GameObject of that name, through the
	/// widget's pointer-click path (it acts only while active and interactable); false when there is
	/// none or it did not act. A handler's exception is logged, as the engine's event system does.</summary>
	public static bool Press(string name)
	{
		// Finds the first active object with that name, so an inactive panel's widget cannot be
		// pressed.
		GameObject go = GameObject.Find(name);
		// When an object carries both a Button and a Toggle, the Button is chosen.
		Selectable s = go == null ? null : go.GetComponent<Button>() != null ? (Selectable)go.GetComponent<Button>() : go.GetComponent<Toggle>();
		// IsActive needs the component enabled and the object active in the hierarchy.
		// IsInteractable also respects any parent CanvasGroup.
		if (s == null || !s.IsActive() || !s.IsInteractable()) return false;
		// A new PointerEventData defaults to the left button, which is the one Button and Toggle
		// respond to. The Button then fires onClick, and the Toggle flips isOn and fires
		// onValueChanged.
		try { ((IPointerClickHandler)s).OnPointerClick(new PointerEventData(EventSystem.current)); }
		catch (Exception e) { Debug.LogException(e is TargetInvocationException ? e.InnerException : e); }
		// Returns true even when a handler threw, because the widget still acted.
		return true;
	}

	// ---- the menu ----
	static void Master()
	{
		// Created before "_GamePrefs", so on a first launch levelHolder starts while GamePrefs.firstStart still holds.
		Transform cv = Obj("Canvas", null, typeof(Canvas)).transform;
		// levelHolder and loginButton sit on the canvas object itself, so they share its active
		// state, and every menu panel is their child.
		levelHolder lh = cv.gameObject.AddComponent<levelHolder>();
		loginButton login = cv.gameObject.AddComponent<loginButton>();
		MenuControl mc = Obj("ScreenPanels", null, typeof(MenuControl)).GetComponent<MenuControl>();
		// One object carries the preference, settings, screen and smoke-test components, so each
		// can reach the others with GetComponent.
		GameObject gp = Obj("_GamePrefs", null, typeof(GamePrefs), typeof(GameSettings), typeof(ScreenManager), typeof(SmokeTest.MainGui));
		GamePrefs g = gp.GetComponent<GamePrefs>();
		g.SviLeveli = svi; g.SniperMissions = sniper; g.world4missions = world4; g.testMission = test;
		GameSettings gs = gp.GetComponent<GameSettings>();
		// ConvertAll keeps order, so InventorySprites[i] matches itemNames[i], for example index 7
		// gives "Special ammo".
		gs.InventorySprites = Array.ConvertAll(itemNames, Spr);
		gs.WeaponSprites = new Sprite[Weapons];
		// Sprite names come from WName, giving "Weapon0" to "Weapon16", the same names the weapon
		// objects use.
		for (int i = 0; i < Weapons; i++) gs.WeaponSprites[i] = Spr(WName(i));
		gs.AllZombies = zombies; gs.MoneySprite = Spr("Money"); gs.GoldSprite = Spr("Gold");
		ScreenManager scm = gp.GetComponent<ScreenManager>();
		scm.screenBlit = new Material(); scm.dieTransition = new Material(); scm.winTransition = new Material();
		GameObject mm = Obj("musicManager", gp.transform, typeof(AudioSource), typeof(musicManager));
		musicManager mu = mm.GetComponent<musicManager>();
		mu.audioS = mm.GetComponent<AudioSource>();
		mu.menuMusic = Clip("Menu"); mu.RewardMusic = Clip("Reward"); mu.FightMusic = Clip("Fight"); mu.FightMusicDrone = Clip("FightDrone");
		mu.FightMusicSniper = Clip("FightSniper"); mu.CompleteMusic = Clip("Complete"); mu.FailedMusic = Clip("Failed");
		mu.defaultSound = new AudioMixer(); mu.OtherSound = new AudioMixer(); mu.VoiceOver = new AudioMixer();
		Obj("Ads", null, typeof(androidCall));
		CloudSaver cs = Obj("GPGinit", null, typeof(GPGinit), typeof(CloudSaver)).GetComponent<CloudSaver>();
		cs.signedInPicture = new Texture2D { name = "SignedIn" }; cs.signedOutPicture = new Texture2D { name = "SignedOut" };
		Obj("EventSystem", null, typeof(EventSystem), typeof(StandaloneInputModule));
		Transform am = Obj("AudioMenu", null, typeof(_audioMenu)).transform;
		_audioMenu au = am.GetComponent<_audioMenu>();
		au.selectAudio = Add<AudioSource>("Select", am); au.backAudio = Add<AudioSource>("Back", am); au.loginAudio = Add<AudioSource>("Login", am);
		au.switchAudio = Add<AudioSource>("Switch", am); au.armorySelectAudio = Add<AudioSource>("ArmorySelect", am);

		// P makes each panel a child of the canvas and turns it off, so the menu opens with every
		// panel hidden until a handler shows it.
		Func<string, GameObject> P = n => Off(Obj(n, cv));
		GameObject map = P("MapSelect"), hud = P("MenuHUD"), ms = P("MissionSelect"), main = P("MainMenu"), armory = P("Armory"),
			exitD = P("ExitDialog"), fail = P("MissionFail"), score = P("MissionScore"), loyal = P("LoyaltyReward"), reward = P("RewardPanel"),
			offer = P("SpecialOfferPanel"), store = P("Store"), error = P("PurchaseError"), gold = P("MoreGold"), money = P("MoreMoney"),
			ach = P("Achievements"), settings = P("Settings"), confirm = P("BuyConfirmation");
		mc.HUD = hud; mc.exitDialog = exitD; mc.MissionFail = fail; mc.MissionScore = score; mc.mapSelect = map; mc.LoyaltyReward = loyal;
		mc.mainMenu = main; mc.missionselect = ms; mc.armory = armory; mc.RateUs = P("RateUs");
		mc.moneyPanel = money; mc.goldPanel = gold; mc.specialOfferPanel = offer; mc.storePanel = store; mc.achPanel = ach; mc.settingsPanel = settings;
		// The pause button sits directly on the canvas, outside every panel, so it stays visible
		// whichever panel is shown.
		mc.PauseButton = Btn("PauseButton", cv, mc.cancelPause).gameObject;
		// The runtime listeners run in the order they were added: the menu's back action first,
		// then the back sound.
		Btn("BackButton", hud.transform, mc.backbutton).onClick.AddListener(au.backPlay);
		Btn("ExitYes", exitD.transform, mc.exit);
		// The dialog is hidden first, then the DAFAULT sound plays.
		Btn("ExitNo", exitD.transform, () => exitD.SetActive(false)).onClick.AddListener(au.DAFAULT);
		Btn("MoreGoldClose", gold.transform, () => gold.SetActive(false));
		Btn("MoreMoneyClose", money.transform, () => money.SetActive(false));

		// World select, sign-in and the menu's doors.
		Transform mt = map.transform;
		Button[] worlds = new Button[4];
		// k copies i on each pass. Without it every lambda would capture the shared loop variable
		// and call SelectMapType(4) after the loop ends.
		for (int i = 0; i < 4; i++) { int k = i; worlds[i] = Btn("MapButton" + i, mt, () => lh.SelectMapType(k)); worlds[i].onClick.AddListener(au.SelectPlay); }
		// Worlds 1 and 3 start locked. levelHolder keeps them as sniperWorldButton and
		// World4Button and can unlock them later.
		worlds[1].interactable = false; worlds[3].interactable = false;
		Btn("SettingsButton", mt, () => settings.SetActive(true));
		Btn("StoreButton", mt, () => store.SetActive(true));
		LoadGPGachivements la = ach.AddComponent<LoadGPGachivements>();
		// oneTime runs before the panel is shown, on every press.
		Btn("AchButton", mt, () => { la.oneTime(); ach.SetActive(true); });
		// login.Singin runs first, then the login sound, in the order the listeners were added.
		login.butLog = Btn("LoginButton", mt, login.Singin);
		login.butLog.onClick.AddListener(au.loginPlay);
		login.statusTxt = Txt("LoginStatus", mt); login.statusImage = Add<RawImage>("LoginImage", mt);
		login.logintAltText = Obj("LoginAltText", mt); login.logintPanel = Obj("LoginPanel", mt); login.achivemetsPanel = ach;
		// This button and VideoRewardMS below both call the same home reward-video handler.
		lh.VideoRewardMainButton = Btn("VideoRewardButton", mt, lh._ShowRewardVideoHome).gameObject;
		lh.VideoRewardCount = Txt("VideoRewardCount", mt);

		// Mission select: goals of the selected mission, the mission buttons (a template levelHolder copies), start or equip.
		Transform st = ms.transform;
		SelectedMission sel = ms.AddComponent<SelectedMission>();
		sel.Title = Txt("Title", st);
		// The Goal texts go to the "R" fields and the Reward texts to the plain star fields.
		sel.firstStarR = Txt("Goal1", st); sel.secondStarR = Txt("Goal2", st); sel.thirdStarR = Txt("Goal3", st);
		sel.firstStar = Txt("Reward1", st); sel.secondStar = Txt("Reward2", st); sel.thirdStar = Txt("Reward3", st);
		sel.star1 = Obj("Star1", st, typeof(Image), typeof(Outline)); sel.star2 = Obj("Star2", st, typeof(Image), typeof(Outline)); sel.star3 = Obj("Star3", st, typeof(Image), typeof(Outline));
		// The start button here and the armory's PlayButton both run PlaySelectedMission.
		sel.startObj = Btn("StartButton", st, lh.PlaySelectedMission).gameObject;
		sel.equipObj = Btn("EquipButton", st, () => armory.SetActive(true)).gameObject;
		lh.VideoRewardMissionSelectButton = Btn("VideoRewardMS", st, lh._ShowRewardVideoHome).gameObject;
		Btn("ControlsSimple", st, () => lh._ControlsSetup(1));
		Btn("ControlsJoystick", st, () => lh._ControlsSetup(2));
		scrollRectScript scroll = Obj("Scroll", st, typeof(scrollRectScript)).GetComponent<scrollRectScript>();
		scroll.content = (RectTransform)Obj("Content", scroll.transform, typeof(RectTransform)).transform;
		// The button template is inactive under the scroll content, so it never shows and its
		// parts do not wake until they are copied.
		GameObject lt = Off(Obj("LevelButton", scroll.content, typeof(Image), typeof(Button)));
		// With a null name the widget is the template's own Button, which calls loadSelectedLevel
		// on levelButton.
		Widget<Button>(lt, null, "loadSelectedLevel");
		levelButton lb = lt.AddComponent<levelButton>();
		// Aim runs after levelButton is added, so the stored call on the template targets it. A
		// copy's call then points at the copy's own levelButton.
		Aim(lt, lb);
		lb.buttonImage = lt.GetComponent<Image>(); lb.selectedmission = Obj("Selected", lt.transform);
		lb.star1 = Obj("Star1", lt.transform, typeof(Image)); lb.star2 = Obj("Star2", lt.transform, typeof(Image)); lb.star3 = Obj("Star3", lt.transform, typeof(Image));
		lb.panelMaster = Obj("PanelMaster", lt.transform, typeof(RectTransform)); lb.bliss = Obj("Bliss", lt.transform);
		// Frame starts hidden in the template.
		lb.Spacer = Obj("Spacer", lt.transform, typeof(RectTransform)); lb.Frame = Off(Obj("Frame", lt.transform));
		lb.portrait = Img("Portrait", lt.transform); lb.levelcounter = Txt("Counter", lt.transform); lb.scrollF = scroll;
		lh.buttonHolder = scroll.content; lh.myPrefab = lt; lh.missionselect = ms; lh.mainMenu = main; lh.hudMenu = hud;
		// levelHolder indexes this array, in the order finished, next, locked.
		lh.buttonSprite = new[] { Spr("Finished"), Spr("Next"), Spr("Locked") }; lh.unknownZombie = Spr("Unknown");
		lh.stndBy = P("StandBy"); lh.questsGO = P("Quests"); lh.GooglePanel = P("GooglePanel"); lh.videorewardplus = P("VideoRewardPlus");
		lh.RewardPanel = reward; lh.purchaseError = error; lh.sniperWorldButton = worlds[1].gameObject; lh.World4Button = worlds[3].gameObject;
		lh.fadein = fadeIn; lh.fadeout = fadeOut;

		// Armory: weapon rows (one shown at a time), the shared purchase confirmation, inventory, weapon list.
		Transform at = armory.transform;
		Btn("PlayButton", at, lh.PlaySelectedMission);
		Btn("ArmoryClose", at, () => armory.SetActive(false));
		BuyConfirmation bc = confirm.AddComponent<BuyConfirmation>();
		bc.displayTxtBox = Txt("Text", confirm.transform); bc.imagee = Img("Currency", confirm.transform);
		// The confirmation shows the same currency sprites GameSettings holds.
		bc.goldImage = gs.GoldSprite; bc.moneyImage = gs.MoneySprite;
		Btn("ConfirmBuy", confirm.transform, bc.ConfirmBuy);
		Btn("CancelBuy", confirm.transform, () => confirm.SetActive(false));
		GameObject blink = Obj("PrimaryBlink", at);
		weaponSetup[] rows = new weaponSetup[Weapons];
		// All 17 rows start inactive, so none shows until a SelectWeapon button is pressed.
		for (int n = 0; n < Weapons; n++) rows[n] = WeaponRow(n, at, confirm, gold, money);
		// Pressing SelectWeapon5 activates WeaponSetup5 and deactivates the other sixteen. k fixes
		// the index for each lambda.
		for (int n = 0; n < Weapons; n++) { int k = n; Btn("SelectWeapon" + n, at, () => { foreach (weaponSetup r in rows) r.gameObject.SetActive(r == rows[k]); }).onClick.AddListener(au.armorySelect); }
		Btn("PrimarySlot", at, () => blink.SetActive(true));
		// Hiding the primary blink goes with SwitchSecundary(true) on every row, including hidden
		// ones.
		Btn("BackupSlot", at, () => { blink.SetActive(false); foreach (weaponSetup r in rows) r.SwitchSecundary(true); });
		Inventory(at, confirm, gold, money, au);
		WeaponList(at, gs);

		// Rewards: the panel whose cards pay when closed, the daily reward, mission results.
		Transform rt = reward.transform;
		RewardPanel rp = reward.AddComponent<RewardPanel>();
		rp.RewardStatus = Txt("RewardStatus", rt); rp.rootReward = Obj("Rewards", rt).transform;
		// The reward card is an inactive template carrying giveRewardOnDisable.
		GameObject card = Off(Obj("RewardCard", rt, typeof(giveRewardOnDisable)));
		rp.rewardPrefab = card; rp.rewardImage = Img("Image", card.transform);
		rp.rewardPrefabTittle = Txt("Title", card.transform); rp.rewardPrefabDesc = Txt("Desc", card.transform);
		Btn("RewardClose", rt, () => reward.SetActive(false));
		Transform yt = loyal.transform;
		LoyaltyReward ly = loyal.AddComponent<LoyaltyReward>();
		ly.titleText = Txt("Title", yt); ly.moneyPanel = Obj("Money", yt); ly.MoneyReward = Txt("MoneyText", yt);
		ly.goldPanel = Obj("Gold", yt); ly.GoldReward = Txt("GoldText", yt); ly.inventoryPanel = Obj("Item", yt);
		ly.inventoryText = Txt("ItemText", yt); ly.inventoryImage = Img("ItemImage", yt); ly.inventorySprites = gs.InventorySprites;
		ly.Days = new DayRewardCustom[7];
		// Day index d pays 100·(d+1) money and d+1 gold, plus item 5 on odd indices. Index 0 gives
		// 100 money, 1 gold and item 0; index 3 gives 400, 4 and item 5.
		for (int d = 0; d < 7; d++) ly.Days[d] = new DayRewardCustom { MoneyReward = 100 * (d + 1), GoldReward = d + 1, InventoryReward = d % 2 == 1 ? 5 : 0, InventoryQuant = 1 };
		// Both result panels go back to world select through the same close-then-show pair.
		fail.AddComponent<missionFailed>().buton_ = Btn("MissionFailOK", fail.transform, () => { fail.SetActive(false); map.SetActive(true); });
		score.AddComponent<missionScore>().buton_ = Btn("MissionScoreOK", score.transform, () => { score.SetActive(false); map.SetActive(true); });

		// The weapon trial on the world select screen, and its half-price offer overlay.
		Transform ot = Obj("WeaponTrial", mt, typeof(weaponTest), typeof(countdowntimer)).transform;
		weaponTest wt = ot.GetComponent<weaponTest>();
		// MenuControl's specialOffer is the trial object, while the offer panel is handed to the
		// trial below.
		mc.specialOffer = ot.gameObject;
		// The candidates are armory rows 3 to 6, not separate weapon objects.
		wt.posibleWeaponsToTest = new[] { rows[3].gameObject, rows[4].gameObject, rows[5].gameObject, rows[6].gameObject };
		wt.currentWeaponName = Txt("WeaponName", ot); wt.currentWeaponImage = Img("WeaponImage", ot); wt.textTittle = Txt("Title", ot);
		wt.showStats = Off(Obj("OfferStats", ot)); wt.buyGold = gold;
		// The assignment stores the offer panel on the trial and returns it, giving its transform
		// for the fields that follow.
		Transform od = (wt.specialOfferPanel = offer).transform;
		wt.offerName = Txt("OfferName", od); wt.offerImage = Img("OfferImage", od); wt.oldPrice = Txt("OldPrice", od); wt.newPrice = Txt("NewPrice", od);
		Btn("OfferBuy", od, wt.Buy);
		Btn("SpecialOfferClose", od, () => offer.SetActive(false));
		Btn("TestWeaponButton", ot, wt.PlayTestMission);

		// Store, its error panel, achievements, settings.
		Transform sto = store.transform;
		Purchaser pu = store.AddComponent<Purchaser>();
		pu.Erro = error;
		// Each foreach pass gets its own q, so BuyGold650 calls buyGoldSwitcher(650). The six
		// amounts also form the button names.
		foreach (int q in new[] { 20, 120, 350, 650, 2200, 10000 }) Btn("BuyGold" + q, sto, () => pu.buyGoldSwitcher(q));
		foreach (int q in new[] { 2000, 12000, 35000, 65000, 220000, 1000000 }) Btn("BuyMoney" + q, sto, () => pu.buyMoneySwitcher(q));
		string[] perm = { Purchaser.kProductIDRemoveNonRewardAds, Purchaser.kProductID2xallMoneyEarn, Purchaser.kProductID3xMoneyEarn, Purchaser.kProductID2xGoldCoinRewards,
			Purchaser.kProductID3xGoldCoinRewards, Purchaser.kProductIDUnlockAllGoldWeapons, Purchaser.kProductIDUnlockAllExceptGold };
		// Buttons are numbered from 1: BuyPermanent1 buys the first ID, up to BuyPermanent7 for
		// the seventh. id copies the array slot for each lambda.
		for (int i = 0; i < perm.Length; i++) { string id = perm[i]; Btn("BuyPermanent" + (i + 1), sto, () => pu.BuyProductID(id)); }
		Btn("RestorePurchases", sto, pu.RestorePurchases);
		Btn("StoreClose", sto, () => store.SetActive(false));
		error.AddComponent<errorHandler>().errorText = Txt("ErrorText", error.transform);
		Btn("ErrorClose", error.transform, () => error.SetActive(false));

		Transform ct = ach.transform;
		la.achRoom = Obj("AchRoom", ct).transform;
		// The achievement row is an inactive template whose own Button calls collectReward on
		// GPGtrophy.
		GameObject row = Off(Obj("AchRow", ct, typeof(Button)));
		Widget<Button>(row, null, "collectReward");
		GPGtrophy tr = row.AddComponent<GPGtrophy>();
		// Aim follows AddComponent, so copies of the row call their own GPGtrophy.
		Aim(row, tr);
		tr.AchImg = Add<RawImage>("Image", row.transform);
		la.achivementPrefab = row; la.achivementDummy = Obj("AchDummy", ct);
		la.AchivemntPanelTittle = Txt("Title", ct); la.achTittle = Txt("AchTitle", ct); la.achDescript = Txt("AchDesc", ct); la.achImage = Add<RawImage>("AchImage", ct);
		la.allInventory = gs.InventorySprites;
		// The reward panel starts hidden and is kept on the achievements loader.
		Transform rw = (la.rewardPanel = Off(Obj("AchReward", ct))).transform;
		la.rewardPanelTittle = Txt("Title", rw);
		la.moneyPic = Obj("Money", rw); la.moneyR = Txt("Text", la.moneyPic.transform);
		la.goldPic = Obj("Gold", rw); la.goldR = Txt("Text", la.goldPic.transform);
		la.inventory1Pic = Obj("Item1", rw); la.inventory1Sprt = Img("Image", la.inventory1Pic.transform);
		la.inv1Name = Txt("Name", la.inventory1Pic.transform); la.inv1Quantity = Txt("Quantity", la.inventory1Pic.transform);
		la.inventory2Pic = Obj("Item2", rw); la.inventory2Sprt = Img("Image", la.inventory2Pic.transform);
		la.inv2Name = Txt("Name", la.inventory2Pic.transform); la.inv2Quantity = Txt("Quantity", la.inventory2Pic.transform);
		Btn("AchClaim", rw, la.claim);
		Btn("AchClose", ct, () => ach.SetActive(false));

		Transform se = settings.transform;
		MenuOptions mo = settings.AddComponent<MenuOptions>();
		// The first three toggles ignore the new value and just call the handler on each change.
		mo.autoFireButton = Tgl("AutoFire", se, v => mo.AUTOFIRE());
		mo.soundButt = Tgl("Sound", se, v => mo.isSound());
		mo.musicbutt = Tgl("Music", se, v => mo.isMusic());
		mo.graphicsT = new Toggle[3];
		// Only the toggle turning on runs _graphicsT with its own index. Turning off calls
		// nothing.
		for (int i = 0; i < 3; i++) { int k = i; mo.graphicsT[i] = Tgl("Graphics" + i, se, v => { if (v) mo._graphicsT(k); }); }
		mo.debugOb = Tgl("DebugToggle", se, v => mo._debug());
		mo.versionTxt = Txt("Version", se); mo.optionsd = Txt("OptionsText", se);
		// The login component also writes status into this settings text, besides the world-select
		// one.
		login.statusTxtSettings = Txt("LoginStatusSettings", se);
		Btn("DebugButton", se, mo._debugButt);
		Btn("UnlockAll", se, mo._unlock);
		Btn("DeleteSaves", se, mo._DELETEPREFS);
		Btn("TestButton", se, mo.test);
		Btn("TestMenu", se, mo.LoadScene);
		Btn("SettingsClose", se, () => settings.SetActive(false));
	}

	// One armory row: a weapon's title, buy and equip panels, stats with upgrade buttons, upgrade confirmation.
	static weaponSetup WeaponRow(int n, Transform parent, GameObject confirm, GameObject gold, GameObject money)
	{
		// The row starts inactive; the armory's SelectWeapon buttons show one row at a time.
		GameObject r = Off(Obj("WeaponSetup" + n, parent, typeof(weaponSetup)));
		Transform t = r.transform;
		weaponSetup w = r.GetComponent<weaponSetup>();
		// Weapons 12 to 16 are gold weapons and 0 to 2 are handguns.
		w.BuyConfirmation = confirm; w.WeaponName = WName(n); w.weaponNumber = n; w.thisIsGold = n >= 12; w.handgun = n < 3;
		// Gold price is 10n+10. Money price is 1000n+1000, or 0 for gold weapons. Weapon 4 costs
		// 50 gold or 5000 money; weapon 12 costs 130 gold and 0 money.
		w._Gold = 10 * n + 10; w._Money = n >= 12 ? 0 : 1000 * n + 1000; w.MaxUpgrades = 5;
		// Every row gets the same four-entry step tables.
		w.c2step = new[] { 0.3f, 0.25f, 0.2f, 0.15f }; w.c3step = new[] { 10, 15, 20, 25 };
		w.c4step = new[] { 1f, 1.2f, 1.4f, 1.6f }; w.c5step = new[] { 50f, 60f, 70f, 80f };
		w.Tittle = Txt("Title", t);
		BuyArmoryPanel buy = BuyPanel("BuyPanel", t);
		buy.moneyTrans = Btn("BuyMoney", buy.transform, buy.BuyWeaponsMoney).gameObject;
		buy.goldTrans = Btn("BuyGold", buy.transform, buy.BuyWeaponsGold).gameObject;
		w.BuyPanelButton = buy.gameObject;
		BuyArmoryPanel eq = BuyPanel("EquipPanel", t);
		Btn("Equip", eq.transform, eq.EquipeClick);
		w.EquipPanelButton = eq.gameObject;
		Transform s = Obj("Stats", t, typeof(WeaponStats)).transform;
		WeaponStats ws = s.GetComponent<WeaponStats>();
		ws.damageText = Txt("Damage", s); ws.fireRateText = Txt("FireRate", s); ws.magazineText = Txt("Magazine", s);
		ws.militaryText = Txt("Military", s); ws.precisionText = Txt("Precision", s);
		ws.upgradeButtons = Obj("UpgradeButtons", s);
		// Upgrade1 to Upgrade5 call ws.upgrade with 1 to 5. Upgrade1 also becomes the row's
		// upgradeDamage button.
		for (int i = 1; i <= 5; i++) { int k = i; Button b = Btn("Upgrade" + i, ws.upgradeButtons.transform, () => ws.upgrade(k)); if (i == 1) w.upgradeDamage = b; }
		w.StatsPanel = s.gameObject;
		GameObject up = w.UpgradeConfirm = Off(Obj("UpgradeConfirm", t));
		Txt("Question", up.transform);
		// Both confirm buttons pass 0 to their upgrade handlers.
		w.moneyUpgradeB = Btn("UpgradeForMoney", up.transform, () => w._UpgradeForMoney(0)).gameObject;
		w.goldUpgradeB = Btn("UpgradeForGold", up.transform, () => w._UpgradeForGold(0)).gameObject;
		w.UpgradePriceMoney = Txt("PriceMoney", up.transform); w.UpgradePriceGold = Txt("PriceGold", up.transform);
		w.ParticleUpgrade = Obj("ParticleUpgrade", t); w.underPwrd = Obj("UnderPowered", t);
		w.buyGold = gold; w.moneyBuy = money;
		return w;
	}

	static BuyArmoryPanel BuyPanel(string name, Transform parent)
	{
		// Each panel carries an Animator next to its BuyArmoryPanel and gets the same four text
		// children.
		Transform t = Obj(name, parent, typeof(Animator), typeof(BuyArmoryPanel)).transform;
		BuyArmoryPanel b = t.GetComponent<BuyArmoryPanel>();
		b.Money = Txt("Money", t); b.Gold = Txt("Gold", t); b.QQT = Txt("Label", t); b.quantity = Txt("Quantity", t);
		return b;
	}

	// Inventory: the three slots with their unlocks, one row per item (buy, equip), the slot picker.
	static void Inventory(Transform at, GameObject confirm, GameObject gold, GameObject money, _audioMenu au)
	{
		Transform inv = Obj("Inventory", at).transform;
		// The slot picker starts hidden. Its Slot1 to Slot3 buttons call chooseSlot with 1 to 3.
		slotpanel sp = Off(Obj("SlotPanel", inv, typeof(slotpanel))).GetComponent<slotpanel>();
		for (int i = 1; i <= 3; i++) { int k = i; Btn("Slot" + i, sp.transform, () => sp.chooseSlot(k)); }
		// Sized like itemNames, so item n sits at index n. Index 0 stays null.
		inventorySetup[] items = new inventorySetup[itemNames.Length];
		for (int n = 1; n < items.Length; n++)
		{
			Transform t = Obj("Item" + n, inv, typeof(inventorySetup)).transform;
			inventorySetup s = items[n] = t.GetComponent<inventorySetup>();
			// Every item costs 5 gold or 500 money. Item 7 comes in a quantity of 100, and the
			// others one each.
			s.slotPanel = sp.gameObject; s.ThisInventory = n; s._Gold = 5; s._Money = 500; s._Quantity = n == 7 ? 100 : 1;
			BuyArmoryPanel bp = BuyPanel("Item" + n + "Buy", t);
			Btn("Item" + n + "BuyMoney", bp.transform, bp.BuyMoney);
			Btn("Item" + n + "BuyGold", bp.transform, bp.BuyGold);
			s.GoldPanel = bp.gameObject;
			BuyArmoryPanel ep = BuyPanel("Item" + n + "Equip", t);
			// The equip panel gets its own Button: the equip call runs first, then the inventory
			// sound.
			Button eb = ep.gameObject.AddComponent<Button>();
			eb.onClick.AddListener(ep.equipSend);
			eb.onClick.AddListener(au.inventoryPlay);
			s.Equip = ep.gameObject; s.itemNumber = Txt("Number", t); s.HowMuch = Txt("HowMuch", t); s.LightEff = Obj("Light", t);
			s.buyGold = gold; s.buyMoney = money;
		}
		Transform bt = Obj("InventoryButtons", inv, typeof(inventoryButtons)).transform;
		inventoryButtons ib = bt.GetComponent<inventoryButtons>();
		// Four entries so slot numbers 1 to 3 index directly. Entry 0 stays null.
		Toggle[] slots = new Toggle[4];
		// A toggle turning on calls _slotToUse with its slot number, always on item 1's component.
		// The switch sound plays on every change, including turning off.
		for (int i = 1; i <= 3; i++) { int k = i; slots[i] = Tgl("SlotToggle" + i, bt, v => { if (v) items[1]._slotToUse(k); }); slots[i].onValueChanged.AddListener(v => au.switchPlay()); }
		ib.slot2 = slots[2]; ib.slot3 = slots[3];
		// Slots 2 and 3 start locked; their Unlock buttons call inventoryButtons' unlock methods.
		ib.slot2.interactable = false; ib.slot3.interactable = false;
		ib.slot2locked = Btn("UnlockSlot2", bt, ib.UnlockSlot2).gameObject;
		ib.slot3locked = Btn("UnlockSlot3", bt, ib.UnlockSlot3).gameObject;
		ib.Slot1Sprite = Img("Slot1Image", bt); ib.Slot2Sprite = Img("Slot2Image", bt); ib.Slot3Sprite = Img("Slot3Image", bt);
		ib.NameSlot1 = Txt("Slot1Name", bt); ib.NameSlot2 = Txt("Slot2Name", bt); ib.NameSlot3 = Txt("Slot3Name", bt);
		ib.quantitySlot1 = Txt("Slot1Quantity", bt); ib.quantitySlot2 = Txt("Slot2Quantity", bt); ib.quantitySlot3 = Txt("Slot3Quantity", bt);
		ib.MoreGold = gold; ib.confirmPurchase = confirm;
	}

	// The weapon list: entries over a display player's weapons and one stats panel (children named as weponlist reads them).
	static void WeaponList(Transform at, GameSettings gs)
	{
		GameObject panel = Off(Obj("WeaponList", at));
		// The list button sits in the armory and only shows the panel; the close button inside
		// hides it again.
		Btn("WeaponListButton", at, () => panel.SetActive(true));
		Btn("WeaponListClose", panel.transform, () => panel.SetActive(false));
		GameObject player = Obj("ArmoryPlayer", panel.transform);
		PlayerWeapons pw = Obj("ArmoryWeapons", player.transform, typeof(PlayerWeapons)).GetComponent<PlayerWeapons>();
		// The display player gets its own set of 17 weapon objects under ArmoryWeapons.
		pw.weaponOrder = WeaponObjects(pw.transform);
		GameObject cam = Obj("WeaponCam", panel.transform);
		Image prim = Img("PrimaryWeapon", panel.transform);
		Transform stats = Obj("WeaponListStats", panel.transform).transform;
		// These six texts are not kept in any field, so they are reached only by their names under
		// WeaponListStats.
		foreach (string c in new[] { "c1", "c2", "c3", "c4", "c5", "name" }) Txt(c, stats);
		weponlist[] list = new weponlist[Weapons];
		for (int n = 0; n < Weapons; n++)
		{
			GameObject e = Obj("WeaponListItem" + n, panel.transform, typeof(Button), typeof(weponlist));
			weponlist l = list[n] = e.GetComponent<weponlist>();
			e.GetComponent<Button>().onClick.AddListener(l.selectWeapon);
			Txt("Title", e.transform);
			// Every entry shares the same sprite array, primary image, stats panel, camera and
			// player, and differs only in weaponNum and its Equiped and Owned children.
			l.weaponNum = n; l.WeaponImg = gs.WeaponSprites; l.WeaponImgPrim = prim.gameObject; l.weaponStats = stats.gameObject;
			l.Equiped = Obj("Equiped", e.transform); l.Owned = Obj("Owned", e.transform); l.weaponCamObj = cam; l.PlayerObj = player;
		}
		// As a scene wires them: to one entry (the methods act on the selected GamePrefs.currentWeaponList).
		Btn("Buy", stats, list[0].buyWeapon);
		Btn("Upgrade", stats, list[0].upgrade);
		Btn("Equip", stats, list[0].equip);
		Btn("EquipBackup", stats, list[0].equipBackup);
	}

	static GameObject[] WeaponObjects(Transform parent)
	{
		GameObject[] a = new GameObject[Weapons];
		for (int i = 0; i < Weapons; i++)
		{
			// Each weapon object takes its WName name, so index i and the name "Weapon"+i line up
			// with the sprites.
			a[i] = Obj(WName(i), parent, typeof(WeaponBehavior));
			WeaponBehavior b = a[i].GetComponent<WeaponBehavior>();
			// Only weapons 0 and 2 start as owned.
			b.weaponNumber = i; b.haveWeapon = i == 0 || i == 2;
		}
		return a;
	}

	static void Loading()
	{
		Transform t = Obj("LoadingScreen", null, typeof(Canvas), typeof(LoadingSceneManager)).transform;
		LoadingSceneManager l = t.GetComponent<LoadingSceneManager>();
		// A single tip and two background sprites.
		l.toolTips = new[] { "Aim for the head." }; l.tootlTip = Txt("Tip", t);
		l.images = new[] { Spr("StandardBackground"), Spr("Background") }; l.Background = Img("Background", t);
	}

	// An environment: the route the player walks (from the point first, 10 apart along +z, the way the
	// player faces) and the objects the mission scripts look up. The test range starts where the player stands.
	static void Environment(int points, float first)
	{
		Transform wp = Obj("WayPoints", null).transform;
		// Points are named from 1 and spaced 10 along local z, starting at first.
		for (int i = 0; i < points; i++) Obj("Point" + (i + 1), wp).transform.localPosition = new Vector3(0f, 0f, first + 10f * i);
		// These three root objects are empty and are found only by name.
		Obj("DefendProtect", null); Obj("MapBorder", null); Obj("SkyDOM", null);
	}

	// ---- the player and the mission HUD (loaded on top of an environment) ----
	static void Player()
	{
		GameObject p = Obj("FPS Player", null, typeof(Rigidbody), typeof(BoxCollider), typeof(FPSPlayer), typeof(InputControl), typeof(FPSRigidBodyWalker),
			typeof(Ironsights), typeof(Footsteps), typeof(PlayAudioAtPos), typeof(NavMeshObstacle), typeof(PointWalker));
		p.tag = "Player";
		// The camera's parent "FPS Main" is a separate root, not a child of the player.
		GameObject cam = Obj("FPS Camera", Obj("FPS Main", null).transform, typeof(Camera), typeof(Animation), typeof(SmoothMouseLook),
			typeof(CameraKick), typeof(GvrHead), typeof(Reaktion.JitterMotion));
		// The tag lets Camera.main find this camera.
		cam.tag = "MainCamera";
		CameraKick kick = cam.GetComponent<CameraKick>();
		// The kick component gets the player, a VisibleBody child of the camera and an origin
		// height of 1.6.
		kick.playerObj = p; kick.visibleBody = Obj("VisibleBody", cam.transform); kick.dampOriginY = 1.6f;
		PlayerWeapons pw = Obj("FPS Weapons", cam.transform, typeof(PlayerWeapons)).GetComponent<PlayerWeapons>();
		// The weapon objects ride under the camera and share the grenade prefab made in Register.
		pw.weaponOrder = WeaponObjects(pw.transform); pw.grenadePrefab = grenade;

		Transform ht = Obj("HUD Control", null, typeof(Canvas), typeof(AudioSource), typeof(HUDControl)).transform;
		HUDControl h = ht.GetComponent<HUDControl>();
		// The assignment stores the HUD object on HUDControl and gives its transform for the
		// widgets below.
		Transform hud = (h.HUDOBJ = Obj("HUD", ht)).transform;
		h.HealthSlider = Add<Slider>("HealthSlider", hud); h.playerEnergy = Txt("Energy", hud);
		// Fire and Reload are toggles, so their handlers get a bool, not a click.
		Tgl("FireButton", hud, h.Fire);
		Tgl("ReloadButton", hud, h.Reload);
		Btn("ZoomButton", hud, h.Zoom);
		// The grenade button runs its action through _corutinestring with the name "_grenade".
		h.grenade = Btn("GrenadeButton", hud, () => h._corutinestring("_grenade")).gameObject;
		Txt("Count", h.grenade.transform);
		// Off returns the GameObject, so grenadeText holds the timer text's object, hidden at
		// start.
		h.grenadeText = Off(Txt("GrenadeTimer", hud).gameObject);
		Btn("TurretButton", hud, h.callTurret);
		h.specialAmmoPanel = Tgl("SpecialAmmoButton", hud, h._SpecAmmoBB).gameObject;
		Txt("Count", h.specialAmmoPanel.transform);
		Btn("PauseMenuButton", hud, h.ShowPauseMenu);
		h.zoomslider = Add<Slider>("ZoomSlider", hud);
		// maxValue is set before value, because a slider clamps to its range and the default
		// maximum of 1 would turn 60 into 1. Raising minValue to 10 then leaves 60 in range.
		h.zoomslider.maxValue = 60f; h.zoomslider.value = 60f; h.zoomslider.minValue = 10f;
		// The listener is added after the initial value, so setting 60 above does not call
		// ValueChangeCheck.
		h.zoomslider.onValueChanged.AddListener(v => h.ValueChangeCheck());
		h.sniperzoomreticle = Off(Obj("SniperReticle", hud));
		// The timer sits under HUD Control rather than the HUD and starts hidden.
		GameObject timer = h.timerObject = Off(Obj("Timer", ht));
		Txt("TimerText", timer.transform); Add<Slider>("TimerSlider", timer.transform);
		// The sniper camera is a child of the main camera, so it follows the view.
		h.sniperCam = Obj("SniperCam", cam.transform, typeof(Camera)).GetComponent<Camera>();
		// Turrets are placed at a point that moves with the player.
		h.turretLocation = Obj("TurretLocation", p.transform).transform;
		h.FPSPlayerComponnent = p.GetComponent<FPSPlayer>(); h.weaponsComponent = pw; h.playerCamera = cam.GetComponent<Camera>();
		h.audioVoiceNormal = Add<AudioSource>("VoiceNormal", ht); h.audioVoiceRadio = Add<AudioSource>("VoiceRadio", ht); h.noiseItercom = Add<AudioSource>("Intercom", ht);
		h.gogogSound = new[] { Clip("Go") }; h.headshotSound = new[] { Clip("Headshot") }; h.killSound = new[] { Clip("Kill") };
		h.missionSound = new[] { Clip("MissionComplete") }; h.dangerSound = new[] { Clip("Danger") }; h.multySounds = new[] { Clip("MultiKill") };
		h.HeadShootPrefab = fx["HeadShot"]; h.killPrefab = fx["Kill"]; h.bloodSplat = fx["BloodSplat"]; h.MultiKillPrefab = fx["MultiKill"];
		h.dangerPrefab = fx["Danger"]; h.MissionFailedPrefab = fx["MissionFailed"]; h.MissionSuccsesPrefab = fx["MissionSuccess"]; h.HealthTut = fx["HealthTutorial"];
		h.FadeIN = fadeIn; h.FadeOUT = fadeOut; h.PauseMenu = pauseMenu; h.SaveMePanel = saveMe; h.WatterPrefab = water; h.TurretPrefab = turret;
		// The fader image starts as fully transparent black.
		Obj("FaderPanel", null, typeof(Canvas), typeof(Image), typeof(faderPanel)).GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);

		PointWalker w = p.GetComponent<PointWalker>();
		w._gvrHead = cam.GetComponent<GvrHead>(); w.cameraLook = cam.transform; w.HUD = h.HUDOBJ; w.CheckPointObj = checkPoint;
		w._ironsight = p.GetComponent<Ironsights>(); w._inputcontrol = p.GetComponent<InputControl>(); w._fpsplayer = p.GetComponent<FPSPlayer>();
		w.ckikc = kick; w.jmotion = cam.GetComponent<Reaktion.JitterMotion>();
		// wayPoints is private, so reflection sets it to an empty list. The string must match the
		// field's name, or GetField returns null and SetValue throws.
		typeof(PointWalker).GetField("wayPoints", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(w, new List<Transform>());
		Obj("Ads", null, typeof(androidCall));
		// The player scene brings its own Ads object and EventSystem, as the menu scene does.
		Obj("EventSystem", null, typeof(EventSystem), typeof(StandaloneInputModule));
	}

	// ---- mission prefabs: a WaveManager with four waves of two NPC spawners ahead of the route's points ----
	static GameObject[] MissionSet(string name, bool drone)
	{
		GameObject[] set = new GameObject[Missions];
		// Prefabs are named with their index, for example "SniperMission0" to "SniperMission10".
		for (int i = 0; i < Missions; i++) set[i] = Mission(name + i, drone);
		return set;
	}

	static GameObject Mission(string name, bool drone)
	{
		GameObject m = EngineHost.CreatePrefab(name);
		WaveManager wm = m.AddComponent<WaveManager>();
		// Drone missions also get droneMissionControl, with killedZombies set to 10.
		if (drone) m.AddComponent<droneMissionControl>().killedZombies = 10;
		wm.waves = new MultiDimensionalInt[4];
		for (int w = 0; w < 4; w++)
		{
			// Each wave starts with two zero NPC counts and loads, and spawner levels 0 and 1.
			MultiDimensionalInt wave = wm.waves[w] = new MultiDimensionalInt { NpcCounts = new int[2], NpcLoads = new int[2], SpawnerLevel = new[] { 0, 1 } };
			for (int s = 0; s < 2; s++)
			{
				NPCSpawner sp = Obj("Spawner" + w + s, m.transform, typeof(NPCSpawner)).GetComponent<NPCSpawner>();
				// The spawner sits at local z = 10w + 15 + 2s: wave 0 at 15 and 17, wave 3 at 45
				// and 47.
				sp.transform.localPosition = new Vector3(0f, 0f, 10f * w + 15f + 2f * s);
				// The zombie index is (w+s) modulo 5: wave 0 spawner 0 uses Zombie0, and wave 3
				// spawner 1 uses Zombie4.
				sp.NPCPrefab = zombies[(w + s) % zombies.Length];
				// Every spawner starts paused.
				sp.pauseSpawning = true;
				wave.NpcSpawners.Add(sp);
			}
		}
		return m;
	}

	// ---- building helpers ----
	// Parented before its components are added, so a prefab's parts never receive messages.
	static GameObject Obj(string name, Transform parent, params Type[] comps)
	{
		GameObject go = new GameObject(name);
		// worldPositionStays is false, so the new object's local position stays at the origin
		// under its parent.
		if (parent != null) go.transform.SetParent(parent, false);
		// Components are added in the order given, which is the order GetComponents returns them
		// on this object.
		foreach (Type t in comps) go.AddComponent(t);
		return go;
	}
	static T Add<T>(string name, Transform parent) where T : Component { return Obj(name, parent, typeof(T)).GetComponent<T>(); }
	static Text Txt(string name, Transform parent) { return Add<Text>(name, parent); }
	static Image Img(string name, Transform parent) { return Add<Image>(name, parent); }
	static GameObject Off(GameObject go) { go.SetActive(false); return go; }
	static Sprite Spr(string name) { return new Sprite { name = name }; }
	/// <summary>
	/// Makes 44100 samples of one channel at 44100 Hz, which is a one-second clip, not streamed.
	/// </summary>
	static AudioClip Clip(string name) { return AudioClip.Create(name, 44100, 1, 44100, false); }
	static string WName(int n) { return "Weapon" + n; }
	/// <summary>
	/// The call is added as a runtime listener. Pressing runs it after any listeners already on the
	/// button.
	/// </summary>
	static Button Btn(string name, Transform parent, UnityAction call) { Button b = Add<Button>(name, parent); b.onClick.AddListener(call); return b; }
	static Toggle Tgl(string name, Transform parent, UnityAction<bool> call) { Toggle t = Add<Toggle>(name, parent); t.onValueChanged.AddListener(call); return t; }

	// A widget of a prefab or template (a child named name, or host itself when name is null) whose
	// call is stored on host; Aim sets the target once the script is added.
	static T Widget<T>(GameObject host, string name, string method) where T : Selectable
	{
		// With a null name, host must already carry a T, since no component is added then.
		T w = name == null ? host.GetComponent<T>() : Add<T>(name, host.transform);
		// Each widget gets its own PersistentCall on host, so one host can store several calls.
		PersistentCall c = host.AddComponent<PersistentCall>();
		c.widget = w; c.method = method;
		return w;
	}
	/// <summary>
	/// Sets the same target on every stored call on host, so all widgets of one host call one
	/// component. It must follow the Widget calls, or the later calls keep a null target.
	/// </summary>
	static void Aim(GameObject host, Component target) { foreach (PersistentCall c in host.GetComponents<PersistentCall>()) c.target = target; }
}

/// <summary>A call stored with a prefab's or template's widget, as a scene file stores it: widget
/// and target are object references, so an Instantiate copy calls its own copy of the target. A
/// handler taking the widget gets it; one taking the new value gets that.</summary>
public class PersistentCall : MonoBehaviour
{
	/// <summary>
	/// A reference inside the prefab, so a copy refers to its own copied widget.
	/// </summary>
	public Selectable widget;
	/// <summary>
	/// Set by Aim. A copy's target is its own copy of the script.
	/// </summary>
	public Component target;
	/// <summary>
	/// Must name a public method of the target's runtime type.
	/// </summary>
	public string method;

	void Awake()
	{
		// GetMethod by name finds only a public method. A name it does not find returns null, and
		// the next line then throws.
		MethodInfo m = target.GetType().GetMethod(method);
		ParameterInfo[] ps = m.GetParameters();
		// A method with no parameters gets no arguments. Otherwise its one argument is the widget,
		// if the parameter type accepts it, or else the widget's value. A Toggle handler taking
		// bool gets isOn; one taking Toggle gets the widget.
		Action<object> call = v => m.Invoke(target, ps.Length == 0 ? null : new object[] { ps[0].ParameterType.IsInstanceOfType(widget) ? widget : v });
		// Buttons pass null as the value, so a parameter that does not accept the Button receives
		// null.
		if (widget is Button) ((Button)widget).onClick.AddListener(() => call(null));
		// Listeners are added in Awake, so they exist only once the object wakes. An inactive
		// template's calls do nothing until a copy is active.
		if (widget is Toggle) ((Toggle)widget).onValueChanged.AddListener(v => call(v));
		// The float is boxed and passed on, for example 5 to changeSensitivity.
		if (widget is Slider) ((Slider)widget).onValueChanged.AddListener(v => call(v));
	}
}
