using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using Crosspromo;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The cross-promotion client against the promotion server stand-in (stubs/PromoServer), started by
/// each test on 127.0.0.1 and stopped after it; the scene is tests/crosspromo/Crosspromo.json.
/// </summary>
public class CrosspromoTests : GameTest, IDisposable
{
	private const string H = "CrosspromoCanvas/CrossLinksHorizontal/";

	private readonly PromoServer server = new PromoServer(DataFolder("crosspromo"), 0);

	public CrosspromoTests()
	{
		// The test points the client at its server. Main's launch state is set here too: the base
		// class's re-run of type initialisers leaves an already-initialised class as it was.
		Main.ServerURL = server.Url;
		Main.ShowedInThisLaunch = false;
	}

	public new void Dispose()
	{
		base.Dispose();
		server.Stop();
	}

	private static void load()
	{
		Host.AddSceneFile("Crosspromo", Path.Combine(DataFolder("crosspromo"), "Crosspromo.json"));
		Host.LoadFirstScene("Crosspromo");
	}

	/// <summary>Frames until the downloads, and those they start, have ended.</summary>
	private static void settle()
	{
		for (int i = 0; i < 4; i++)
		{
			Host.WaitForRequests();
			Host.RunFrames(2);
		}
	}

	private static GameObject obj(string path)
	{
		string[] parts = path.Split(new[] { '/' }, 2);
		GameObject root = Array.Find(Host.RootObjects(), o => o.name == parts[0]);
		return parts.Length == 1 ? root : root.transform.Find(parts[1]).gameObject;
	}

	private List<string> reports(string type)
	{
		lock (server.Requests)
		{
			return server.Requests.FindAll(r => r.StartsWith("GET /ReportReceiver.php?") && r.Contains("&ReportType=" + type));
		}
	}

	private static XmlDocument xml(string root)
	{
		XmlDocument d = new XmlDocument();
		d.LoadXml("<?xml version=\"1.0\"?>" + root);
		return d;
	}

	[Fact]
	public void InitialiseSetsPlatformBundleButtonsAndReportsTheStart()
	{
		load();
		settle();
		Assert.Equal(Platform.Android, Main.platform);
		Assert.Equal("com.example.ball", Main.bundleId);
		Assert.True(Main.twitterButton);
		Assert.False(Main.facebookButton);
		Assert.Equal("GET /ReportReceiver.php?platform=Android&language=English&BundleName=com.example.ball&ReportType=AppStart HTTP/1.1",
			Assert.Single(reports("AppStart")));
		Assert.Empty(reports("AppInstall"));
	}

	[Fact]
	public void CrossLinksShowAppsAndBannerAndTheirLinksReport()
	{
		load();
		Host.Step();
		Assert.NotEqual(Quaternion.identity, obj(H + "Loading/Outer").transform.rotation);
		settle();
		Assert.False(obj(H + "Loading").activeSelf);
		Assert.False(obj(H + "NoConnection").activeSelf);
		Transform side = obj(H + "SideApps").transform;
		Assert.Equal(2, side.childCount);
		CrossLinksAppPanel first = side.GetChild(0).GetComponent<CrossLinksAppPanel>();
		Assert.Equal("Ball Jump 2", first.AppName.GetComponent<Text>().text);
		Assert.Equal("More cubes", first.AppPromoText.GetComponent<Text>().text);
		Assert.Equal("com.example.balljump2", first.BundleName);
		Assert.Equal(8, first.AppIcon.GetComponent<Image>().sprite.texture.width);
		Assert.Equal("Cube Roller", side.GetChild(1).GetComponent<CrossLinksAppPanel>().AppName.GetComponent<Text>().text);
		Assert.Equal("Laser Maze", obj(H + "Apps").transform.GetChild(0).GetComponent<CrossLinksAppPanel>().AppName.GetComponent<Text>().text);
		BannerPanel banner = obj(H + "Banner").GetComponent<BannerPanel>();
		Assert.Equal(server.Url + "icon.png", banner.GetComponent<Image>().sprite.name);

		first.OpenLink();
		banner.OpenLink();
		settle();
		Assert.Equal(new[] { "https://apps.example/balljump2", "https://apps.example/banner" }, Application.OpenedURLs);
		Assert.EndsWith("&TargetBundleName=com.example.balljump2 HTTP/1.1", Assert.Single(reports("CrosspromoTransition")));
		Assert.EndsWith("&TargetBundleName=com.example.balljump2 HTTP/1.1", Assert.Single(reports("BannerTransition")));
	}

	[Fact]
	public void AnswerThatIsNotXmlRaisesTheFailureEventAndShowsNoConnection()
	{
		Main.ServerURL = server.Url + "nothing/";
		load();
		bool failed = false;
		obj("Crosspromo").GetComponent<CrossLinksXMLDownloader>().OnCrossLinksXmlDownloadFailed += () => failed = true;
		settle();
		Assert.True(failed);
		Assert.True(obj(H + "NoConnection").activeSelf);
		Assert.False(obj(H + "Loading").activeSelf);
		Assert.Equal(0, obj(H + "Apps").transform.childCount + obj(H + "SideApps").transform.childCount);
		Assert.False(obj("CrosspromoCanvas/PushPanel").activeSelf);
	}

	[Fact]
	public void PushPanelShowsTheFirstAllowedCampaignAndReportsShowAndFollow()
	{
		load();
		settle();
		PushPanel panel = obj("CrosspromoCanvas/PushPanel").GetComponent<PushPanel>();
		Assert.True(panel.gameObject.activeSelf);
		Assert.Equal("Ball Jump 2", panel.AppName.GetComponent<Text>().text);
		Assert.Equal("More cubes", panel.AppPromoText.GetComponent<Text>().text);
		Assert.Equal("Get it", panel.ButtonText.GetComponent<Text>().text);
		Assert.NotNull(panel.AppIcon.GetComponent<Image>().sprite);
		Assert.EndsWith("&ReportType=PushShow&PushCampaignId=7 HTTP/1.1", Assert.Single(reports("PushShow")));

		panel.OpenLink();
		settle();
		Assert.False(panel.gameObject.activeSelf);
		Assert.Equal("https://apps.example/balljump2", Assert.Single(Application.OpenedURLs));
		Assert.EndsWith("&PushCampaignId=7 HTTP/1.1", Assert.Single(reports("PushTransition")));
	}

	[Fact]
	public void ClosedPushPanelFliesHomeToTheCoin()
	{
		load();
		settle();
		GameObject panel = obj("CrosspromoCanvas/PushPanel");
		panel.GetComponent<PushPanel>().CloseWindow();
		Host.RunFrames(10);
		Vector3 p = panel.transform.localPosition;
		Assert.True(p.x < -300f && p.y > 150f && panel.transform.localScale.x < 0.6f, p + " " + panel.transform.localScale);
		Host.RunFrames(15);
		Assert.True(panel == null);
		Assert.Equal(Coin.CoinState.QuickTurn, Main.SyladexCoin.CurrentState);
	}

	[Fact]
	public void CoinOpensCrossLinksAndSlowsBackToIdle()
	{
		load();
		settle();
		Coin coin = Main.SyladexCoin;
		Animator animator = coin.GetComponent<Animator>();
		Assert.Equal(new Vector2(100f, 980f), Main.SyladexCoinScreenPosition);
		Main.CrosslinksHorizontal.GetComponent<CrossLinks>().ClosePanel();
		coin.OpenCrosslinksPanel();
		Assert.True(Main.CrosslinksHorizontal.activeSelf);
		Assert.Equal(Coin.CoinState.OpenPanel, coin.CurrentState);
		Assert.Equal(5f, animator.speed);
		Host.Run(1f);
		Assert.Equal(Coin.CoinState.Idle, coin.CurrentState);
		Assert.Equal(1f, animator.speed);

		coin.SetZeroSpeed();
		Assert.Equal(0f, animator.speed);
		Host.Run(10.1f);
		Assert.Equal(1f, animator.speed);

		// After the push panel's flight home, the coin's turn animation event slows a quick turn down.
		coin.CurrentState = Coin.CoinState.QuickTurn;
		typeof(Coin).GetMethod("QuickTurnBehaviour", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(coin, null);
		Assert.Equal(Coin.CoinState.TurnDown, coin.CurrentState);
		Host.Run(1f);
		Assert.Equal(Coin.CoinState.Idle, coin.CurrentState);
		Assert.Equal(1f, animator.speed);
	}

	[Fact]
	public void ButtonsBarShowsTheButtonsInitialiseAllows()
	{
		load();
		settle();
		ButtonsBar bar = obj(H + "Buttons").GetComponent<ButtonsBar>();
		Assert.True(bar.twitterButton.activeSelf);
		Assert.False(bar.facebookButton.activeSelf);
		Main.CrosslinksHorizontal.GetComponent<CrossLinks>().pushTwitterButton();
		Assert.False(Main.CrosslinksHorizontal.activeSelf);
		Assert.Equal("https://twitter.com/examplestudio", Assert.Single(Application.OpenedURLs));
	}

	[Fact]
	public void CanvasAndContainerFollowAPortraitScreen()
	{
		Host.SetScreenSize(1080, 1920);
		load();
		settle();
		Assert.Same(obj("CrosspromoCanvas"), Main.CrosspromoCanvas);
		Assert.Equal(new Vector2(1080f, 1920f), Main.CrosspromoCanvas.GetComponent<CanvasScaler>().referenceResolution);
		Assert.Same(obj("CrosspromoCanvas/CrossLinksVertical"), Main.CrosslinksVertical);
		Main.SyladexCoin.OpenCrosslinksPanel();
		Assert.True(Main.CrosslinksVertical.activeSelf);
	}

	[Fact]
	public void HorizontalLayoutHackMovesTheFirstTwoAppsToTheSideTable()
	{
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
		Assert.True(c.isPassibleToShow());
		Assert.False(c.isPassibleToShow());
		PlayerPrefs.SetString("ShowTime5", DateTime.Now.AddDays(-3).ToString());
		Assert.True(c.isPassibleToShow());
		PlayerPrefs.SetString("ShowTime5", DateTime.Now.AddDays(-3).ToString());
		Assert.False(c.isPassibleToShow());
		Assert.Equal(2, PlayerPrefs.GetInt("Count5"));
	}

	[Fact]
	public void ParserIgnoresExtraElementsAndGivesNothingForNoEntries()
	{
		CrossLink link = Assert.Single(XMLParser.ParseCrossLinksXML(xml("<L><E><Rating>5</Rating><AppName>A</AppName><BundleName>b</BundleName>"
			+ "<PromoText>p</PromoText><ButtonText>t</ButtonText><ButtonURL>u</ButtonURL><ImageURL>i</ImageURL></E></L>")));
		Assert.Equal(("A", "b", "u", "i"), (link.AppName, link.BundleName, link.ButtonURL, link.ImageURL));
		Assert.Empty(XMLParser.ParseCrossLinksXML(xml("<L/>")));
		Assert.Empty(XMLParser.ParsePushCampaignXML(xml("<L/>")));
		Assert.Null(XMLParser.ParseBannerXML(xml("<L/>")).ImageURL);
		Banner last = XMLParser.ParseBannerXML(xml("<L><B><ButtonURL>1</ButtonURL><ImageURL>1</ImageURL><BundleName>1</BundleName></B>"
			+ "<B><ButtonURL>2</ButtonURL><ImageURL>2</ImageURL><BundleName>2</BundleName></B></L>"));
		Assert.Equal("2", last.BundleName);
	}
}
