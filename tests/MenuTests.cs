/*
 * These tests build the menu, gun-selection and loading scenes inactive, set their fields,
 * activate them, and then drive them with World's Tap. Tap finds a button with GameObject.Find and
 * sends a touch down and a touch up, running one frame after each. The results are read from
 * shared state: StaticVariables, PlayerPrefs, LoadingGame.levelname, ClickEventManager.mIndex and
 * Host.LoadedScenes. World restores the statics and calls Host.Reset before each test. Anything a
 * component reads on startup, such as mIndex or PlayerPrefs values, must be set before its scene
 * is built.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : World
{
	MenuManager menu;
	GameObject main, settings, themes, store;

	/// <summary>The Menu scene: its panels and buttons, the level texts, the sound picture.</summary>
	void BuildMenu()
	{
		// The root stays inactive until every field below is set, so the components' startup code
		// sees a complete scene when it is activated and the frame runs.
		GameObject root = Inactive("Menu");
		root.AddComponent<ClickEventManager>();
		root.AddComponent<UnlockSetter>();
		menu = root.AddComponent<MenuManager>();
		main = menu._mainMenu = Obj("Main", root);
		settings = menu._settings = Obj("Settings", root);
		themes = menu._themes = Obj("Themes", root);
		store = menu._store = Obj("Store", root);
		Buttons(main, "PLAY", "SETTINGS", "STORE");
		Buttons(settings, "SETTINGS_HOME", "SOUND");
		// This picture sits on its own object, named "AudioEffect", which the sound test finds by
		// that name; the SOUND button is a separate object.
		AudioEffect sound = Button("AudioEffect", settings).gameObject.AddComponent<AudioEffect>();
		sound._soundOn = new Texture2D(1, 1) { name = "on" };
		sound._soundOff = new Texture2D(1, 1) { name = "off" };
		// Tap looks these objects up by name, so the names are kept exactly as they stand.
		Buttons(themes, "THEME_HOME", "NEXT", "PRE", "NEXT1", "PRE1", "NEXT2", "PRE2", "SATRT MISSION 1", "SATRT MISSION 2", "SATRT MISSION 3");
		menu._levelTexts = new[] { Text("Level", themes), Text("Level1", themes), Text("Level2", themes) };
		menu._storePages = new[] { Obj("Page0", store), Obj("Page1", store) };
		Buttons(store, "STORE_HOME", "STORE_NEXT", "STORE_PRE");
		Buttons(menu._storePages[0], "BUY 0", "BUY 1", "BUY 2", "REMOVE_ADS", "UNLOCK_ALL_GUNS", "UNLOCK_ALL_LEVELS");
		root.SetActive(true);
		Host.Frame();
	}

	/// <summary>
	/// Single throws unless exactly one panel is active, so each check also proves the other three
	/// panels are hidden.
	/// </summary>
	string Shown => new[] { main, settings, themes, store }.Single(p => p.activeSelf).name;

	[Fact]
	public void Menu_ButtonsOpenTheirPanelsAndAMissionGoesToGunSelection()
	{
		BuildMenu();
		Assert.Equal("Main", Shown);

		Tap("SETTINGS");
		Assert.Equal("Settings", Shown);
		Tap("SETTINGS_HOME");
		Tap("STORE");
		Assert.Equal("Store", Shown);
		Tap("STORE_NEXT");
		Assert.True(menu._storePages[1].activeSelf);
		Assert.False(menu._storePages[0].activeSelf);
		Tap("STORE_PRE");
		Assert.True(menu._storePages[0].activeSelf);
		Tap("STORE_HOME");
		Tap("PLAY");
		Assert.Equal("Themes", Shown);
		Tap("THEME_HOME");
		Assert.Equal("Main", Shown);

		Tap("PLAY");
		Tap("SATRT MISSION 2");
		Assert.Equal("Theme2", StaticVariables.ThemeName);
		Assert.Equal("GunSelection", LoadingGame.levelname);
		// Scenes change only through the loading scene; the real target waits in
		// LoadingGame.levelname.
		Assert.Equal("LoadingScene", Host.LoadedScenes.Single());
	}

	[Fact]
	public void Menu_OpenedFromTheGunSelectionStoreButtonShowsTheStore()
	{
		// This must be set before BuildMenu because the menu reads it on startup. The value 2 is
		// the one the STORE_GUNSELECTION button leaves, as the theory below shows.
		ClickEventManager.mIndex = 2;
		BuildMenu();
		Assert.Equal("Store", Shown);
	}

	[Fact]
	public void LevelSelection_MovesOnlyThroughEachThemesUnlockedLevels()
	{
		// Only UnlockedLevels and UnlockedLevels2 are set, so the middle theme keeps its default.
		PlayerPrefs.SetInt("UnlockedLevels", 3);
		PlayerPrefs.SetInt("UnlockedLevels2", 16);
		BuildMenu();
		Tap("PLAY");

		for (int i = 0; i < 4; i++)
		{
			Tap("NEXT");
			Tap("NEXT1");
		}
		for (int i = 0; i < 15; i++)
			Tap("NEXT2");
		// Four NEXT taps from level 1 stop at 3, the unlocked count. NEXT1 stays at 1. Fifteen
		// NEXT2 taps would reach 16 but stop at 15, even though 16 levels are unlocked.
		Assert.Equal((3, 1, 15), (StaticVariables._levelNumber, StaticVariables._levelNumber1, StaticVariables._levelNumber2));
		Assert.Equal("15", menu._levelTexts[2].text);

		for (int i = 0; i < 3; i++)
			Tap("PRE");
		Tap("PRE1");
		Tap("PRE2");
		// Three PRE taps from 3 stop at the floor of 1, PRE1 stays at 1, and PRE2 goes from 15 to
		// 14.
		Assert.Equal((1, 1, 14), (StaticVariables._levelNumber, StaticVariables._levelNumber1, StaticVariables._levelNumber2));
	}

	[Fact]
	public void Sound_ButtonTogglesThePictureAndTheVolume()
	{
		BuildMenu();
		Tap("SETTINGS");
		GUITexture picture = GameObject.Find("AudioEffect").guiTexture;
		Assert.Equal("on", picture.texture.name);

		Tap("SOUND");
		Assert.True(StaticVariables.soundOff);
		Assert.Equal(("off", 0f), (picture.texture.name, AudioListener.volume));
		Tap("SOUND");
		Assert.Equal(("on", 1f), (picture.texture.name, AudioListener.volume));

		// A level's SoundManager starts muted when sound is off and removes stray sound objects.
		StaticVariables.soundOff = true;
		// The third argument is the tag; the SoundManager removes objects with this tag.
		Obj("Stray", null, "AudioSource");
		Obj("Sound").AddComponent<SoundManager>();
		Host.Frame();
		Host.Frame();
		Assert.Equal(0f, AudioListener.volume);
		Assert.Null(GameObject.Find("Stray"));
	}

	[Fact]
	public void Purchases_AreRefusedUnpaidAndGrantedWhenThePaymentGoesThrough()
	{
		// Boot runs the first scene with the in-app objects and their SKUs. Without an XML address
		// it runs offline.
		Boot();
		BuildMenu();
		Tap("STORE");
		foreach (string button in new[] { "BUY 1", "REMOVE_ADS", "UNLOCK_ALL_GUNS", "UNLOCK_ALL_LEVELS" })
			Tap(button);
		// With no payment allowed, every purchase is refused and nothing is stored.
		Assert.Equal((0, "false", "1_0_0_0_0_0", 1), (PlayerPrefs.GetInt("ScoreVal"), PlayerPrefs.GetString("NoAds", "false"), StaticVariables._unlockedGuns, StaticVariables._unlockedLevels));

		foreach (string button in new[] { "BUY 1", "BUY 2", "REMOVE_ADS", "UNLOCK_ALL_GUNS", "UNLOCK_ALL_LEVELS" })
		{
			// This is called before every tap, so each purchase in this loop goes through.
			GoogleIAB.letNextPurchaseSucceed();
			Tap(button);
		}
		// The two coin purchases together raise the score from 0 to 105000.
		Assert.Equal(105000, StaticVariables._scoreVal);
		Assert.Equal(105000, PlayerPrefs.GetInt("ScoreVal"));
		Assert.Equal("true", PlayerPrefs.GetString("NoAds"));
		Assert.Equal("1_1_1_1_1_1", PlayerPrefs.GetString("UnlockedGuns"));
		Assert.Equal((15, 15, 15), (StaticVariables._unlockedLevels, StaticVariables._unlockedLevels1, StaticVariables._unlockedLevels2));
	}

	[Fact]
	public void UnlockSetter_WritesDefaultsOnTheFirstRunAndReadsThemBackLater()
	{
		UnlockSetter setter = Obj("Unlock").AddComponent<UnlockSetter>();
		Host.Frame();
		Assert.Equal("1_0_0_0_0_0", PlayerPrefs.GetString("UnlockedGuns"));
		Assert.Equal((1, 1, 1), (PlayerPrefs.GetInt("UnlockedLevels"), PlayerPrefs.GetInt("UnlockedLevels1"), PlayerPrefs.GetInt("UnlockedLevels2")));

		setter.UNLockALLGuns();
		// These statics are zeroed so the values checked next must come from PlayerPrefs, read
		// back by the second UnlockSetter.
		StaticVariables._unlockedLevels = StaticVariables._scoreVal = 0;
		Obj("Unlock again").AddComponent<UnlockSetter>();
		Host.Frame();
		Assert.Equal((15, 200000, "1_1_1_1_1_1"), (StaticVariables._unlockedLevels, StaticVariables._scoreVal, StaticVariables._unlockedGuns));

		// LockALLGuns is invoked by name through SendMessage and restores the first-run defaults.
		setter.SendMessage("LockALLGuns");
		Assert.Equal(("1_0_0_0_0_0", 1, 1), (PlayerPrefs.GetString("UnlockedGuns"), PlayerPrefs.GetInt("UnlockedLevels2"), StaticVariables._unlockedLevels1));
	}

	GunSelection guns;

	/// <summary>The GunSelection scene: its main camera carries GunSelection.</summary>
	void BuildGunSelection()
	{
		GameObject root = Inactive("GunSelection");
		root.AddComponent<ClickEventManager>();
		GameObject camera = Obj("Main Camera", root, "MainCamera");
		camera.AddComponent<Camera>();
		guns = camera.AddComponent<GunSelection>();
		// There are five guns, Gun0 to Gun4, priced 0 to 4000 in steps of 1000.
		guns._guns = Enumerable.Range(0, 5).Select(i => Obj("Gun" + i, root)).ToArray();
		guns._lock = Obj("Lock", root);
		guns._priceText = Text("Price", root);
		guns._scoreText = Text("Score", root);
		guns._gunPrices = new[] { 0, 1000, 2000, 3000, 4000 };
		Button("GUNBUYBUTTON", guns._lock);
		Buttons(root, "GUN0", "GUN1", "GUN2", "GUN3", "GUN4", "GUN_NEXT", "GUN_PRE", "GUNSELECTION_PLAY");
		root.SetActive(true);
		Host.Frame();
	}

	[Fact]
	public void GunSelection_ShowsTheChosenGunAndBuysItWithTheScore()
	{
		StaticVariables._scoreVal = 2500;
		BuildGunSelection();
		// Gun 0 is unlocked from the start, so its lock is hidden.
		Assert.False(guns._lock.activeSelf);

		Tap("GUN2");
		Assert.True(guns._guns[2].activeSelf);
		Assert.Equal((true, "2000"), (guns._lock.activeSelf, guns._priceText.text));
		Tap("GUN_NEXT");
		Tap("GUN_NEXT");
		Tap("GUN_NEXT");
		// Three NEXT taps from gun 2 reach gun 4 and go no further.
		Assert.Equal(4, StaticVariables._selectedGunNumber);
		Tap("GUN_PRE");
		Tap("GUN_PRE");

		// The two PRE taps have returned to gun 2: 2500 minus 2000 leaves 500, and the third flag
		// becomes 1.
		Tap("GUNBUYBUTTON");
		Assert.Equal("1_0_1_0_0_0", PlayerPrefs.GetString("UnlockedGuns"));
		Assert.Equal(500, PlayerPrefs.GetInt("ScoreVal"));
		Assert.Equal((false, "500"), (guns._lock.activeSelf, guns._scoreText.text));

		StaticVariables.ThemeName = "Theme3";
		Tap("GUNSELECTION_PLAY");
		// The chosen theme name and "Level1" make up the level the loading scene will load.
		Assert.Equal(("Theme3Level1", "LoadingScene"), (LoadingGame.levelname, Host.LoadedScenes.Single()));
	}

	[Fact]
	public void GunSelection_RefusesToBuyWhenTheScoreIsShortOfThePrice()
	{
		// This score is 1 short of Gun1's price of 1000.
		StaticVariables._scoreVal = 999;
		BuildGunSelection();
		Tap("GUN1");
		Tap("GUNBUYBUTTON");
		Assert.Equal((999, "1_0_0_0_0_0"), (StaticVariables._scoreVal, StaticVariables._unlockedGuns));
		// A refused purchase never writes the score to PlayerPrefs.
		Assert.False(PlayerPrefs.HasKey("ScoreVal"));
		Assert.True(guns._lock.activeSelf);
	}

	[Theory]
	[InlineData("HOME", "Menu", 0)]
	[InlineData("RETRY MISSION", "GunSelection", 5)]
	[InlineData("STORE_GUNSELECTION", "Menu", 2)]
	public void SceneButtons_GoThroughTheLoadingScene(string button, string next, int index)
	{
		// Each row starts at index 5. The RETRY MISSION row expects 5 afterwards, while the other
		// two rows expect the index their button leaves.
		ClickEventManager.mIndex = 5;
		GameObject root = Inactive("Scene");
		root.AddComponent<ClickEventManager>();
		Button(button, root);
		root.SetActive(true);
		Tap(button);
		Assert.Equal((next, index, "LoadingScene"), (LoadingGame.levelname, ClickEventManager.mIndex, Host.LoadedScenes.Single()));
	}

	[Fact]
	public void LoadingGame_TypesItsDotsAndLoadsTheNextSceneAfterThreeSeconds()
	{
		// Boot leaves "Menu" as the last loaded scene, so LoadedScenes.Last has an entry before
		// LoadingGame loads its own.
		Boot();
		LoadingGame.levelname = "GunSelection";
		GameObject root = Inactive("Loading");
		LoadingGame loading = root.AddComponent<LoadingGame>();
		loading._loadingText = Text("Dots", root);
		root.SetActive(true);
		Host.Frame();
		Assert.Equal(".", loading._loadingText.text);
		Host.Run(0.25f);
		Assert.Equal("..", loading._loadingText.text);
		Host.Run(2.5f);
		// At about 2.75 seconds the target scene has not loaded yet; by about 3.25 seconds it has.
		Assert.Equal("Menu", Host.LoadedScenes.Last());
		Host.Run(0.5f);
		Assert.Equal("GunSelection", Host.LoadedScenes.Last());
	}

	[Fact]
	public void LoadingHandler_FillsItsBarAndChangesScene()
	{
		LoadingGame.levelname = "Theme1Level1";
		GameObject root = Inactive("Loading");
		LoadingHandler handler = root.AddComponent<LoadingHandler>();
		handler.LoadingBG = root.AddComponent<GUITexture>();
		handler.LoadingBG.pixelInset = new Rect(0, 0, 640, 400);
		handler.fontStyle = new GUIStyle();
		handler.LoadingBar = new Texture[] { new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1) };
		root.SetActive(true);
		Host.Run(1);
		// After one second the bar draws this text and no scene has loaded; after seven seconds in
		// all the level has loaded.
		Assert.Equal(" 56%", Host.Drawn.Last());
		Assert.Empty(Host.LoadedScenes);
		Host.Run(6);
		Assert.Equal("Theme1Level1", Host.LoadedScenes.Single());
	}

	[Fact]
	public void LoadRotater_CyclesItsDots()
	{
		GameObject root = Inactive("Loader");
		loadRotater rotater = root.AddComponent<loadRotater>();
		rotater.bg = Obj("Background", root);
		rotater.loadingTxt = Obj("Text", root).AddComponent<TextMesh>();
		root.SetActive(true);
		string[] seen = new string[5];
		// The first sample is taken 1.25 seconds in and the next ones every 0.5 seconds after
		// that. The text cycles through one, two and three dots, starting from two.
		Host.Run(0.75f);
		for (int i = 0; i < 5; i++)
		{
			Host.Run(0.5f);
			seen[i] = rotater.loadingTxt.text;
		}
		Assert.Equal(new[] { "Loading..", "Loading...", "Loading.", "Loading..", "Loading..." }, seen);
	}
}
