/*
 * Most tests load the main menu through the player, let the downloads and the reports they start
 * run out with settle, then check what the client shows and which request lines the server
 * recorded. The constructor points Main at this test's server before anything loads, so every
 * request the client makes goes there. The last few tests call the layout hack, the campaign
 * limits and the XML parser directly, without a scene.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Crosspromo;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The cross-promotion client of the panel menu's main menu (scenes/panels/MainMenu.json) against the
/// promotion server stand-in (stubs/PromoServer) serving its sample documents, started by each test on
/// 127.0.0.1 and stopped after it.
/// </summary>
public class CrosspromoTests : PanelTest, IDisposable
{
	/// <summary>
	/// Path prefixes for Go lookups: the canvas root and the horizontal cross-links panel under it.
	/// </summary>
	private const string C = "CrosspromoCanvas/";
	private const string H = "CrosspromoCanvas/CrossLinksHorizontal/";

	private readonly PromoServer server = new PromoServer(Path.Combine(Player.getPlayerFolder(), "..", "stubs", "PromoServer", "sample"), 0);

	public CrosspromoTests()
	{
		// The test points the client at its server. Main's launch state is set here too: the base
		// class's re-run of type initialisers leaves an already-initialised class as it was.
		Main.ServerURL = server.Url;
		Main.ShowedInThisLaunch = false;
	}

	/// <summary>
	/// The class lists IDisposable itself, so the interface maps to this method. It resets the host
	/// through the base first, then stops the server.
	/// </summary>
	public new void Dispose()
	{
		base.Dispose();
		server.Stop();
	}

	/// <summary>Starts the game as the player does with the first scene MainMenu, and loads it.</summary>
	private static void load()
	{
		Player.start("MainMenu");
		// One frame runs after the start so that the scene is actually loaded.
		Host.RunFrames(1);
	}

	/// <summary>Frames until the downloads, and those they start, have ended.</summary>
	private static void settle()
	{
		// Each round waits for the WWW tasks under way, then runs two frames so that the
		// coroutines yielding them see isDone and can start further requests. Four rounds bound
		// how long a chain of downloads, each started by the last, can be followed.
		for (int i = 0; i < 4; i++)
		{
			Host.WaitForRequests();
			Host.RunFrames(2);
		}
	}

	private List<string> reports(string type)
	{
		// The reports are sent without waiting for an answer: the server may not have them yet.
		Host.WaitForRequests();
		// The list is locked because the server adds lines to it while the test reads it.
		lock (server.Requests)
		{
			// Only report GET lines count, matched by the value after "&ReportType=", for example
			// AppStart or PushShow.
			return server.Requests.FindAll(r => r.StartsWith("GET /ReportReceiver.php?") && r.Contains("&ReportType=" + type));
		}
	}

	private static XmlDocument xml(string root)
	{
		XmlDocument d = new XmlDocument();
		// Each fragment gets an XML declaration in front and is loaded as a whole document.
		d.LoadXml("<?xml version=\"1.0\"?>" + root);
		return d;
	}

	[Fact]
	public void InitialiseSetsPlatformBundleButtonsAndReportsTheStartOnce()
	{
		load();
		settle();
		// Platform, bundle and social buttons come from the server's initialise answer: Twitter
		// on, Facebook off.
		Assert.Equal(Platform.Android, Main.platform);
		Assert.Equal("com.example.ball", Main.bundleId);
		Assert.True(Main.twitterButton);
		Assert.False(Main.facebookButton);
		// A return to the main menu reports no other start.
		UnityEngine.SceneManagement.SceneManager.LoadScene(1);
		settle();
		// The exact line also fixes the order of the query: platform, language, BundleName,
		// ReportType.
		Assert.Equal("GET /ReportReceiver.php?platform=Android&language=English&BundleName=com.example.ball&ReportType=AppStart HTTP/1.1",
			Assert.Single(reports("AppStart")));
		Assert.Empty(reports("AppInstall"));
	}

	[Fact]
	public void CrossLinksShowAppsAndBannerAndTheBannerLinkReports()
	{
		load();
		Type("click " + C + "Coin");
		// The loading spinner has already turned before settle, while the download is still under
		// way.
		Assert.NotEqual(Quaternion.identity, Go(H + "Loading/Outer").transform.rotation);
		settle();
		Assert.False(Go(H + "Loading").activeSelf);
		Assert.False(Go(H + "NoConnection").activeSelf);
		Transform side = Go(H + "SideApps").transform;
		// Of the three sample apps, two go to the side table and the third stays in Apps.
		Assert.Equal(2, side.childCount);
		CrossLinksAppPanel first = side.GetChild(0).GetComponent<CrossLinksAppPanel>();
		Assert.Equal("Ball Jump 2", first.AppName.GetComponent<Text>().text);
		Assert.Equal("More worlds of cubes", first.AppPromoText.GetComponent<Text>().text);
		Assert.Equal("com.example.balljump2", first.BundleName);
		Assert.Equal(8, first.AppIcon.GetComponent<Image>().sprite.texture.width);
		Assert.Equal("Cube Roller", side.GetChild(1).GetComponent<CrossLinksAppPanel>().AppName.GetComponent<Text>().text);
		Assert.Equal("Laser Maze", Go(H + "Apps").transform.GetChild(0).GetComponent<CrossLinksAppPanel>().AppName.GetComponent<Text>().text);
		BannerPanel banner = Go(H + "Banner").GetComponent<BannerPanel>();
		// The banner's sprite carries the download address as its name.
		Assert.Equal(server.Url + "banner.png", banner.GetComponent<Image>().sprite.name);

		Type("click " + H + "Banner", "wait 0.1");
		Assert.Equal("https://apps.example/balljump2", Assert.Single(Application.OpenedURLs));
		Assert.EndsWith("&TargetBundleName=com.example.balljump2 HTTP/1.1", Assert.Single(reports("BannerTransition")));
	}

	[Fact]
	public void AnswerThatIsNotXmlRaisesTheFailureEventAndShowsNoConnection()
	{
		// Requests under this path get an answer that is not XML.
		Main.ServerURL = server.Url + "nothing/";
		load();
		bool failed = false;
		// The handler is attached after loading but before the click, which is what starts the
		// cross-links download.
		Go("Crosspromo").GetComponent<CrossLinksXMLDownloader>().OnCrossLinksXmlDownloadFailed += () => failed = true;
		Type("click " + C + "Coin");
		settle();
		Assert.True(failed);
		Assert.True(Go(H + "NoConnection").activeSelf);
		Assert.False(Go(H + "Loading").activeSelf);
		Assert.Equal(0, Go(H + "Apps").transform.childCount + Go(H + "SideApps").transform.childCount);
		// With no campaigns parsed, the push panel stays hidden.
		Assert.False(Go("CrosspromoCanvas/PushPanel").activeSelf);
	}

	[Fact]
	public void PushPanelShowsTheFirstAllowedCampaignAndReportsShowAndFollow()
	{
		load();
		// The push panel appears after loading alone, with no click; campaign 7 is the first one
		// allowed.
		settle();
		PushPanel panel = Go("CrosspromoCanvas/PushPanel").GetComponent<PushPanel>();
		Assert.True(panel.gameObject.activeSelf);
		Assert.Equal("Ball Jump 2", panel.AppName.GetComponent<Text>().text);
		Assert.Equal("New: more worlds of cubes", panel.AppPromoText.GetComponent<Text>().text);
		Assert.Equal("Get it", panel.ButtonText.GetComponent<Text>().text);
		Assert.NotNull(panel.AppIcon.GetComponent<Image>().sprite);
		Assert.EndsWith("&ReportType=PushShow&PushCampaignId=7 HTTP/1.1", Assert.Single(reports("PushShow")));

		Type("click " + C + "PushPanel/Open", "wait 0.1");
		// Open hides the panel, opens the app's address and sends one PushTransition report.
		Assert.False(panel.gameObject.activeSelf);
		Assert.Equal("https://apps.example/balljump2", Assert.Single(Application.OpenedURLs));
		Assert.EndsWith("&PushCampaignId=7 HTTP/1.1", Assert.Single(reports("PushTransition")));
	}

	[Fact]
	public void ClicksOpenTheCrossLinksAnAppAndSendThePushPanelHomeToTheCoinThatOpensThemAgain()
	{
		load();
		settle();
		Coin coin = Main.SyladexCoin;
		Assert.Equal(new Vector2(100f, 980f), Main.SyladexCoinScreenPosition);
		Type("click " + C + "Coin");
		Assert.True(Main.CrosslinksHorizontal.activeSelf);
		settle();
		Type("click " + H + "SideApps/AppPanel(Clone)", "wait 1");
		Assert.Equal("https://apps.example/balljump2", Assert.Single(Application.OpenedURLs));
		Assert.EndsWith("&TargetBundleName=com.example.balljump2 HTTP/1.1", Assert.Single(reports("CrosspromoTransition")));

		// Closing the push panel sends it toward the coin: after 0.15 s it is up and to the left
		// and below 0.6 scale.
		Type("click " + H + "Close", "click " + C + "PushPanel/Close", "wait 0.15");
		Assert.False(Main.CrosslinksHorizontal.activeSelf);
		GameObject panel = Go(C + "PushPanel");
		Vector3 p = panel.transform.localPosition;
		Assert.True(p.x < -300f && p.y > 150f && panel.transform.localScale.x < 0.6f, p + " " + panel.transform.localScale);
		Type("wait 0.25");
		// Unity's equality makes a destroyed object equal null; by 0.4 s the panel is gone and the
		// coin is turning quickly.
		Assert.True(panel == null);
		Assert.Equal(Coin.CoinState.QuickTurn, coin.CurrentState);
		// The coin's spin clip rests it (SetZeroSpeed), then its quick turn slows back to idle (QuickTurnBehaviour).
		Type("wait 12", "click " + C + "Coin");
		Assert.True(Main.CrosslinksHorizontal.activeSelf);
	}

	[Fact]
	public void ButtonsBarShowsTheButtonsInitialiseAllows()
	{
		load();
		Type("click " + C + "Coin");
		ButtonsBar bar = Go(H + "Buttons").GetComponent<ButtonsBar>();
		Assert.True(bar.twitterButton.activeSelf);
		Assert.False(bar.facebookButton.activeSelf);
		Type("click " + H + "Buttons/Twitter");
		Assert.False(Main.CrosslinksHorizontal.activeSelf);
		Assert.Equal("https://twitter.com/examplestudio", Assert.Single(Application.OpenedURLs));
	}

	[Fact]
	public void CanvasAndContainerFollowAPortraitScreen()
	{
		// Portrait size: the canvas scaler takes the screen size as its reference, and the
		// vertical container is the one used.
		Host.SetScreenSize(1080, 1920);
		load();
		settle();
		Assert.Same(Go("CrosspromoCanvas"), Main.CrosspromoCanvas);
		Assert.Equal(new Vector2(1080f, 1920f), Main.CrosspromoCanvas.GetComponent<CanvasScaler>().referenceResolution);
		Assert.Same(Go("CrosspromoCanvas/CrossLinksVertical"), Main.CrosslinksVertical);
		Main.SyladexCoin.OpenCrosslinksPanel();
		Assert.True(Main.CrosslinksVertical.activeSelf);
	}

	[Fact]
	public void HorizontalLayoutHackMovesTheFirstTwoAppsToTheSideTable()
	{
		// The two tables are built by hand, so the hack runs without any scene.
		HorizontalLayoutHack hack = new GameObject("CrossLinksHorizontal").AddComponent<HorizontalLayoutHack>();
		hack.CommonAppsTable = new GameObject("Apps");
		hack.SideAppsTable = new GameObject("SideApps");
		Transform a = new GameObject("A").transform;
		Transform b = new GameObject("B").transform;
		a.SetParent(hack.CommonAppsTable.transform);
		b.SetParent(hack.CommonAppsTable.transform);
		hack.MoveTwoAppsToSideTable();
		Assert.Equal(0, hack.CommonAppsTable.transform.childCount);
		Assert.Same(a, hack.SideAppsTable.transform.GetChild(0));
		Assert.Same(b, hack.SideAppsTable.transform.GetChild(1));
	}

	[Fact]
	public void CampaignShowsUpToItsCountAndNotAgainWithinADay()
	{
		PushCampaign c = new PushCampaign { PushCampaignId = "5", AppName = "A", ShowCount = 2 };
		// ShowCount 2: the first call allows a showing, and a second call within the same day
		// refuses.
		Assert.True(c.isPossibleToShow());
		Assert.False(c.isPossibleToShow());
		// Dating the last showing three days back allows the second showing. Doing it again still
		// refuses, because the count of 2 has been reached.
		PlayerPrefs.SetString("ShowTime5", DateTime.Now.AddDays(-3).ToString());
		Assert.True(c.isPossibleToShow());
		PlayerPrefs.SetString("ShowTime5", DateTime.Now.AddDays(-3).ToString());
		Assert.False(c.isPossibleToShow());
		Assert.Equal(2, PlayerPrefs.GetInt("Count5"));
	}

	[Fact]
	public void ParserIgnoresExtraElementsAndGivesNothingForNoEntries()
	{
		// The unknown Rating element is skipped while the other fields are read.
		CrossLink link = Assert.Single(XMLParser.ParseCrossLinksXML(xml("<L><E><Rating>5</Rating><AppName>A</AppName><BundleName>b</BundleName>"
			+ "<PromoText>p</PromoText><ButtonText>t</ButtonText><ButtonURL>u</ButtonURL><ImageURL>i</ImageURL></E></L>")));
		Assert.Equal(("A", "b", "u", "i"), (link.AppName, link.BundleName, link.ButtonURL, link.ImageURL));
		Assert.Empty(XMLParser.ParseCrossLinksXML(xml("<L/>")));
		Assert.Empty(XMLParser.ParsePushCampaignXML(xml("<L/>")));
		// A document with no banners still gives a Banner object, with a null ImageURL; with two
		// banners, the last one wins.
		Assert.Null(XMLParser.ParseBannerXML(xml("<L/>")).ImageURL);
		Banner last = XMLParser.ParseBannerXML(xml("<L><B><ButtonURL>1</ButtonURL><ImageURL>1</ImageURL><BundleName>1</BundleName></B>"
			+ "<B><ButtonURL>2</ButtonURL><ImageURL>2</ImageURL><BundleName>2</BundleName></B></L>"));
		Assert.Equal("2", last.BundleName);
	}
}
