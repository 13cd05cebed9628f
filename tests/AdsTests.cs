/*
 * Drives the ads and promotion layer end to end through World's Boot and Host: the config XML
 * fetched from local HTTP servers with fallbacks, interstitial timing, popup and menu ads hit by
 * simulated touches, the native Android calls and the messages the native side sends back, saved
 * editor details and the G+ button. Tests check the calls and links recorded in Host.AndroidCalls,
 * Host.OpenedUrls and Host.LoadedScenes, and read static state such as Ads, AdIDs and PlayerPrefs
 * right after each Boot.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using UnityEngine;
using Xunit;

public class AdsTests : World
{
	/// <summary>
	/// Evaluated on every access, so each test sees the button of the GPlus.Instance that its own
	/// Boot created.
	/// </summary>
	static AN_PlusButton PlusButton => Private<AN_PlusButton>(GPlus.Instance, "PlusButton");

	[Fact]
	public void Boot_ReadsEditorDetailsAndTheBundledXmlThenLoadsTheMenu()
	{
		// With no URLs, Boot gives the bundled XML (xmlLoadedFromServer stays false), and the Menu
		// scene is the only scene loaded.
		Boot();

		Assert.Equal("http://127.0.0.1:8765/allcomman.xml", AdIDs.XML_Url);
		Assert.Equal("Menu", AdIDs.NextLevel);
		Assert.False(OBMENOAdsManager.xmlLoadedFromServer);
		Assert.Equal("34", Ads.AdmobXmlData);
		Assert.Equal("http://127.0.0.1:8765/exit.html", Ads.ExitPageURL);
		Assert.Equal(1f, OBMENOReadXML.levelCompAddDelay);
		Assert.Equal(75, OBMENOAdsManager.requestAt);
		Assert.Equal("market://details?id=com.example.right", Ads.LevelFailPopup.RightIconURL);
		Assert.Equal(new[] { "Menu" }, Host.LoadedScenes);
		Assert.Equal("https://market.android.com/details?id=com.example.archery3d", PlusButton.url);
		Assert.False(PlusButton.isShown);
	}

	/// <summary>
	/// Each row says what the primary and backup URLs answer: "xml" serves the bundled XML stamped
	/// with that server's marker, "down" uses LocalServer.Refused, and "html" serves an error page.
	/// promo is the code expected in Ads.PromoCode: the winning server's marker, or the bundled
	/// PROMO2015 when neither server gave usable XML. For example, the row down/xml skips the
	/// refused server and expects BACKUP.
	/// </summary>
	[Theory]
	[InlineData("xml", "xml", "SERVER")]
	[InlineData("down", "xml", "BACKUP")]
	[InlineData("down", "down", "PROMO2015")]
	[InlineData("html", "html", "PROMO2015")]
	public void Boot_TakesTheXmlFromTheServerThenTheBackupThenTheBundledCopy(string serverAnswers, string backupAnswers, string promo)
	{
		// Served copies also change lcDelay from 1 to 0.5, so levelCompAddDelay shows whether a
		// server copy or the bundled one was read.
		static string Body(string answers, string promo) => answers == "html" ? "<html><body>Service unavailable" : LocalServer.BundledXml.Replace("PROMO2015", promo).Replace("lcDelay=\"1\"", "lcDelay=\"0.5\"");
		using LocalServer server = new LocalServer(new Dictionary<string, string> { ["allcomman.xml"] = Body(serverAnswers, "SERVER") });
		using LocalServer backup = new LocalServer(new Dictionary<string, string> { ["allcomman.xml"] = Body(backupAnswers, "BACKUP") });

		// A phone set to German, where the decimal separator is a comma.
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		try
		{
			Boot(serverAnswers == "down" ? LocalServer.Refused : server.Url + "allcomman.xml", backupAnswers == "down" ? LocalServer.Refused : backup.Url + "allcomman.xml");
		}
		finally
		{
			// Restored in finally, so a Boot that throws still leaves the original culture for the
			// tests that follow.
			CultureInfo.CurrentCulture = culture;
		}

		// SERVER and BACKUP both count as server XML; only the bundled fallback keeps PROMO2015.
		bool fromServer = promo != "PROMO2015";
		Assert.Equal(promo, Ads.PromoCode);
		Assert.Equal(fromServer, OBMENOAdsManager.xmlLoadedFromServer);
		// levelCompAddDelay reads 0.5 only when a served copy was parsed, even under de-DE;
		// NextLevelLoadTime is 0.5 in every row.
		Assert.Equal((fromServer ? 0.5f : 1f, 0.5f), (OBMENOReadXML.levelCompAddDelay, AdIDs.NextLevelLoadTime));
		// The G+ button shows on the menu only after a server XML.
		Ads.ShowAd(GameState.MENU);
		Assert.Equal(fromServer, PlusButton.isShown);
		// Leaving the menu hides the button again, whatever the source of the XML.
		Ads.ShowAd(GameState.GAME_PLAY);
		Assert.False(PlusButton.isShown);
	}

	/// <summary>
	/// The list "34" names the states that show an interstitial, and two shows must be spaced by a
	/// delay that this test places between 80 and 91 seconds.
	/// </summary>
	[Fact]
	public void ShowAd_RequestsOnTheFirstMenuAndShowsAListedStateOncePerDelay()
	{
		Boot();
		Obj("MenuAd").AddComponent<MenuAd>();
		Obj("InGameAd").AddComponent<InGameAd>();
		Host.Frame();
		// MENU requested the first interstitial; MENU and GAME_PLAY are not in the Admob list "34".
		Assert.True(AdMobAndroid.isInterstitalReady());

		// LEVEL_COMPLETE is listed, so the ready interstitial is shown and consumed and adshowenAt
		// records the time.
		Ads.ShowAd(GameState.LEVEL_COMPLETE);
		Assert.False(AdMobAndroid.isInterstitalReady());
		Assert.Equal(Time.time, OBMENOAdsManager.adshowenAt);
		float shownAt = Time.time;

		// After 80 s in half-second steps a new interstitial is ready, yet LEVEL_FAIL does not
		// show it; the rate popup is called instead.
		Host.Run(80, 0.5f);
		Assert.True(AdMobAndroid.isInterstitalReady());
		Ads.ShowAd(GameState.LEVEL_FAIL);
		Assert.True(AdMobAndroid.isInterstitalReady());
		Assert.Contains(Host.AndroidCalls, c => c.Contains("showRatePopup"));

		// Runs on until 91 s after shownAt, past the delay, so LEVEL_FAIL now consumes the
		// interstitial.
		Host.Run(shownAt + 91 - Time.time, 0.5f);
		Ads.ShowAd(GameState.LEVEL_FAIL);
		Assert.False(AdMobAndroid.isInterstitalReady());
	}

	[Fact]
	public void ShowAd_NoAdsBlocksInterstitialsAndRatingEndsTheRatePopup()
	{
		Boot();
		Ads.ShowAd(GameState.MENU);
		// Setting NoAds after the first MENU request leaves that interstitial unshown at
		// LEVEL_COMPLETE, while the rate popup is still called.
		PlayerPrefs.SetString("NoAds", "true");

		Ads.ShowAd(GameState.LEVEL_COMPLETE);
		Assert.True(AdMobAndroid.isInterstitalReady());
		Assert.Single(Host.AndroidCalls, c => c.Contains("showRatePopup"));

		// After the player rates, LEVEL_FAIL no longer calls the rate popup, so it stays at one
		// call.
		Ads.RateCallBack("rated");
		Ads.ShowAd(GameState.LEVEL_FAIL);
		Assert.Single(Host.AndroidCalls, c => c.Contains("showRatePopup"));
	}

	/// <summary>
	/// Builds the Prefabs/PopupAd prefab: an orthographic camera at z = -10 and three clickable
	/// icons, each with a 1×1 texture named after it, so a placeholder texture can be told from a
	/// downloaded one, which is named by its URL.
	/// </summary>
	static void PopupPrefab()
	{
		GameObject popup = Obj("PopupAd");
		OBMENOPopupAd ad = popup.AddComponent<OBMENOPopupAd>();
		popup.AddComponent<MeshRenderer>();
		ad.PopupCamera = Obj("PopupCamera", popup).AddComponent<Camera>();
		ad.PopupCamera.orthographic = true;
		ad.PopupCamera.transform.position = new Vector3(0, 0, -10);
		GameObject Icon(string name, Vector3 at)
		{
			GameObject icon = Obj(name, popup);
			icon.transform.position = at;
			icon.AddComponent<MeshRenderer>().material.mainTexture = new Texture2D(1, 1) { name = name };
			icon.AddComponent<BoxCollider>();
			return icon;
		}
		ad.LeftIcon = Icon("Left", Vector3.zero);
		ad.RightIcon = Icon("Right", Vector3.zero);
		ad.MoreGames = Icon("MoreGames", new Vector3(0, -3, 0));
		Host.MakePrefab(popup, "Prefabs/PopupAd");
	}

	/// <summary>
	/// One Began touch followed by one frame, which is enough for the scripts here to register a
	/// tap.
	/// </summary>
	static void TouchAt(Vector2 position)
	{
		Host.Touch(position, TouchPhase.Began);
		Host.Frame();
	}

	[Fact]
	public void PopupAd_ShowsTheIconsOfItsStateOpensTheirLinksAndHides()
	{
		// The level-fail popup's left icon does not download; the others do.
		using LocalServer site = new LocalServer(new Dictionary<string, string> { ["left.png"] = "png", ["right.png"] = "png" });
		XmlDocument xml = new XmlDocument();
		xml.LoadXml(LocalServer.BundledXml.Replace("http://127.0.0.1:8765/", site.Url));
		// The left icon of the level-fail popup points at a file the site does not serve, so its
		// download fails.
		xml.SelectSingleNode("gameconfigs/levelfailpopup/@lefticonlinkto").Value = site.Url + "missing.png";
		using LocalServer xmlServer = new LocalServer(new Dictionary<string, string> { ["allcomman.xml"] = xml.OuterXml });
		// Boot returns only once Menu is loaded and both popups have a right icon texture, so
		// later assertions don't race the downloads.
		Boot(xmlServer.Url + "allcomman.xml", until: () => Host.LoadedScenes.Contains("Menu") && Ads.LevelCompletePopup?.RightIconTexture != null && Ads.LevelFailPopup.RightIconTexture != null);
		PopupPrefab();

		// GAME_PLAY has no popup, so nothing is created.
		Ads.ShowPopupAd(GameState.GAME_PLAY);
		Assert.Null(UnityEngine.Object.FindObjectOfType<OBMENOPopupAd>());
		Ads.ShowPopupAd(GameState.LEVEL_COMPLETE);
		OBMENOPopupAd completePopup = UnityEngine.Object.FindObjectOfType<OBMENOPopupAd>();
		Assert.Equal(site.Url + "left.png", completePopup.LeftIcon.renderer.material.mainTexture.name);
		// The popup is destroyed and a frame is run, so the next FindObjectOfType can only find
		// the new one.
		UnityEngine.Object.Destroy(completePopup.gameObject);
		Host.Frame();
		Ads.ShowPopupAd(GameState.LEVEL_FAIL);
		OBMENOPopupAd failPopup = UnityEngine.Object.FindObjectOfType<OBMENOPopupAd>();
		// With its left download failed, the fail popup keeps the placeholder "Left" texture on a
		// visible left icon, and hides the right icon.
		Assert.True(failPopup.LeftIcon.activeSelf);
		Assert.False(failPopup.RightIcon.activeSelf);
		Assert.Equal("Left", failPopup.LeftIcon.renderer.material.mainTexture.name);
		// The prefab still has its placeholder although the complete popup showed a downloaded
		// texture, so textures go to the spawned copy only.
		Assert.Equal("Left", ((GameObject)Resources.Load("Prefabs/PopupAd")).GetComponent<OBMENOPopupAd>().LeftIcon.renderer.material.mainTexture.name);
		UnityEngine.Object.Destroy(failPopup.gameObject);
		Host.Frame();

		Ads.ShowPopupAd(GameState.MENU);
		OBMENOPopupAd popup = UnityEngine.Object.FindObjectOfType<OBMENOPopupAd>();
		Assert.Equal(7.25f, popup.RightIcon.transform.position.x, 3);
		Assert.Equal(-7.25f, popup.LeftIcon.transform.position.x, 3);
		// On this screen, (60, 400) lands on the left icon and (640, 160) on More Games, which
		// sits 3 units below the centre.
		TouchAt(new Vector2(60, 400));
		TouchAt(new Vector2(640, 160));
		Assert.Equal(new[] { "market://details?id=com.example.left", "market://search?q=pub:OBMENO" }, Host.OpenedUrls);

		// Hiding turns off the icon renderers but leaves the popup's own renderer on, and a tap on
		// the right icon then opens nothing.
		Ads.HidePopupAd();
		Assert.True(popup.renderer.enabled);
		Assert.False(popup.LeftIcon.renderer.enabled);
		TouchAt(new Vector2(1220, 400));
		Assert.Equal(2, Host.OpenedUrls.Count);
		// ShowPopupAd without a state shows the same popup again, and the right icon opens its
		// link.
		Ads.ShowPopupAd();
		TouchAt(new Vector2(1220, 400));
		Assert.Equal("market://details?id=com.example.right", Host.OpenedUrls.Last());
	}

	/// <summary>
	/// Both rows show the menu ad at boot; tapping the centre opens its link, while tapping the
	/// bottom-right corner opens nothing, and in both cases the Menu scene stays the only scene
	/// loaded.
	/// </summary>
	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void MenuAd_ShowsFullScreenAndATapOpensTheLinkOrCloses(bool tapAd)
	{
		GameObject prefab = Obj("MenuAd");
		MenuAdButtonHandler handler = prefab.AddComponent<MenuAdButtonHandler>();
		handler.MenuAd = Obj("Ad", prefab);
		handler.CloseButton = Obj("Close", prefab);
		handler.CloseButton.transform.position = new Vector3(0, 4, -1);
		foreach (GameObject part in new[] { handler.MenuAd, handler.CloseButton })
		{
			part.AddComponent<MeshRenderer>();
			part.AddComponent<BoxCollider>();
		}
		Host.MakePrefab(prefab, "Prefabs/MenuAd");
		Camera camera = Obj("Camera", null, "MainCamera").AddComponent<Camera>();
		camera.orthographic = true;
		camera.transform.position = new Vector3(0, 0, -10);
		string xml = LocalServer.BundledXml.Replace("st=\"0_", "st=\"1_");
		using LocalServer site = new LocalServer(new Dictionary<string, string> { ["menuad.png"] = "png" });
		using LocalServer xmlServer = new LocalServer(new Dictionary<string, string> { ["allcomman.xml"] = xml.Replace("http://127.0.0.1:8765/menuad.png", site.Url + "menuad.png") });

		// The edited st values and the ad image served by the local site make Boot spawn the menu
		// ad, and Boot waits until its handler exists.
		Boot(xmlServer.Url + "allcomman.xml", until: () => UnityEngine.Object.FindObjectOfType<MenuAdButtonHandler>() != null);
		MenuAdButtonHandler shown = UnityEngine.Object.FindObjectOfType<MenuAdButtonHandler>();
		Assert.Equal(site.Url + "menuad.png", shown.MenuAd.renderer.material.mainTexture.name);
		// The test expects the ad stretched to 16 units wide and the close button moved to x = 7,
		// so it fills the orthographic view.
		Assert.Equal(16f, shown.MenuAd.transform.localScale.x, 3);
		Assert.Equal(7f, shown.CloseButton.transform.position.x, 3);

		TouchAt(tapAd ? new Vector2(640, 400) : new Vector2(1200, 720));
		Host.Run(1);
		Assert.Equal(new[] { "Menu" }, Host.LoadedScenes);
		Assert.Equal(tapAd ? new[] { "market://details?id=com.example.menuad" } : new string[0], Host.OpenedUrls);
	}

	[Fact]
	public void MoreGames_EscapeTogglesTheExitPageAndTheNativeSideIsCalledAndAnswers()
	{
		GameObject manager = Boot();

		// Escape toggles the exit page: the first press shows the web view with the exit URL and
		// package name, and the second hides it.
		Host.Key(KeyCode.Escape);
		Host.Frame();
		Assert.Equal("com.bribevia.moregames.webViewClass.showWebView(http://127.0.0.1:8765/exit.html, com.example.archery3d)", Host.AndroidCalls.Last());
		Host.Key(KeyCode.Escape);
		Host.Frame();
		Assert.Equal("com.bribevia.moregames.webViewClass.hideWebView()", Host.AndroidCalls.Last());

		Ads.ShowMoreGames();
		Assert.Equal("market://search?q=pub:OBMENO", Host.OpenedUrls.Single());
		Ads.Share();
		Ads.ShowRatePopup();
		Ads.ShowPromoPopup("Enter code");
		Ads.ShowToast("Hello");
		// Skip(2) drops the two web-view calls; each remaining call is reduced to its method name.
		Assert.Equal(new[] { "nativeshare", "showRatePopup", "showPromo", "showToastMessage" }, Host.AndroidCalls.Skip(2).Select(c => c.Split('(')[0].Split('.').Last()));
		// The native rate popup is told to answer through OBMENOAdsManager.RateCallBack, the
		// message sent next.
		Assert.EndsWith("showRatePopup(, OBMENOAdsManager, RateCallBack)", Host.AndroidCalls[3]);

		// Any answer other than "rated" stores nothing; "rated" stores the string "true".
		manager.SendMessage("RateCallBack", "no");
		Assert.False(PlayerPrefs.HasKey("rated"));
		manager.SendMessage("RateCallBack", "rated");
		Assert.Equal("true", PlayerPrefs.GetString("rated"));

		// The native side closing the web view resets IsExitShowing.
		Ads.IsExitShowing = true;
		manager.SendMessage("unityhideWebView", "");
		Assert.False(Ads.IsExitShowing);
		// After unityhideGplus the button stays hidden for at least 2.2 s and is shown again by
		// 2.7 s.
		Ads.ShowGplus();
		manager.SendMessage("unityhideGplus", "");
		Host.Run(2.2f);
		Assert.False(PlusButton.isShown);
		Host.Run(0.5f);
		Assert.True(PlusButton.isShown);
	}

	/// <summary>
	/// Codes are compared without regard to case, and a used code is marked by storing "UsedPromo"
	/// under the code's name.
	/// </summary>
	[Fact]
	public void PromoCallBack_AcceptsTheCodeOnceInAnyCaseAndRejectsAWrongOne()
	{
		GameObject manager = Boot();

		manager.SendMessage("PromoCallBack", "promo2015");
		manager.SendMessage("PromoCallBack", "PROMO2015");
		manager.SendMessage("PromoCallBack", "PROMO2016");

		// Split('(', ')')[1] keeps each Android call's argument, which here is the toast text.
		Assert.Equal(new[] { "PromoCode is correct..", "PromoCode used already", "PromoCode is incorrect.." },
			Host.AndroidCalls.Select(c => c.Split('(', ')')[1]));
		Assert.Equal("UsedPromo", PlayerPrefs.GetString("PROMO2015"));
	}

	/// <summary>
	/// Works on a copy of EditorDetails.xml in a temporary Resources folder, so saving never alters
	/// the file next to the test binaries.
	/// </summary>
	[Fact]
	public void SaveAdDetails_WritesEditorDetailsThatGetAdDetailsReadsBack()
	{
		string copy = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
		Directory.CreateDirectory(Path.Combine(copy, "Resources"));
		File.Copy(Path.Combine(AppContext.BaseDirectory, "Resources", "EditorDetails.xml"), Path.Combine(copy, "Resources", "EditorDetails.xml"));
		Host.SetDataPath(copy);
		AdIDs.Admob_ID = "admob-unit";
		AdIDs.Xml_ID = 7;
		AdIDs.IsPortraitGame = false;
		AdIDs.NextLevelLoadTime = 1.5f;
		AdIDs.GameName = "Sniper";

		// The fields are saved, cleared to other values, then read back, so each assertion proves
		// a value made the round trip.
		OBMENOReadXML.SaveAdDetails();
		AdIDs.Admob_ID = AdIDs.GameName = null;
		AdIDs.Xml_ID = 0;
		AdIDs.IsPortraitGame = true;
		OBMENOReadXML.GetAdDetails();

		Assert.Equal("admob-unit", AdIDs.Admob_ID);
		Assert.Equal(7, AdIDs.Xml_ID);
		Assert.False(AdIDs.IsPortraitGame);
		Assert.Equal(1.5f, AdIDs.NextLevelLoadTime);
		Assert.Equal("Sniper", AdIDs.GameName);
		Directory.Delete(copy, true);
	}

	/// <summary>
	/// A resume refreshes the button only while it is shown: one refresh while shown, none after
	/// Hide.
	/// </summary>
	[Fact]
	public void GPlus_CreateShowHideMoveAndRefreshOnResumeOnlyWhileShown()
	{
		Boot();
		GPlus plus = GPlus.Instance;

		Assert.Equal(TextAnchor.MiddleRight, PlusButton.gravity);
		plus.Show();
		plus.SetPosition(10, 20);
		Host.ApplicationPause(true);
		Host.ApplicationPause(false);
		Assert.True(PlusButton.isShown);
		Assert.Equal((10, 20, 1), (PlusButton.x, PlusButton.y, PlusButton.refreshCount));

		plus.Hide();
		Host.ApplicationPause(false);
		Assert.False(PlusButton.isShown);
		Assert.Equal(1, PlusButton.refreshCount);
	}
}
