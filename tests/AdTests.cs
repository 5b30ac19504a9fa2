/*
 * Tests the ad settings loader and the ad state machine through the scene host. Loader tests give
 * AdloadPlistData the bundled AdSettings.xml with its delay rewritten, either read directly or
 * served once from a loopback HTTP listener, and then check AdConstants and the loaded level.
 * State tests set AdConstants fields, call AdManager.ChangeState and look for the ad lines in
 * Printed. Splitting Printed on a message gives one more piece than there are occurrences, so a
 * length of 2 means exactly one occurrence.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class AdTests : Scene
{
	/// <summary>
	/// Builds the starting scene: a UI-tagged AdController prefab carrying both ad components, and
	/// a loader whose Android file keeps the bundled delay of 30 while its iOS file has 7, so
	/// timeToDelayAds shows which file was read.
	/// </summary>
	static AdloadPlistData Loader()
	{
		GameObject prefab = Host.Prefab("AdController");
		prefab.tag = "UI";
		prefab.AddComponent<AdController>();
		prefab.AddComponent<AdManager>();
		AdloadPlistData loader = Make<AdloadPlistData>();
		loader.androidXmlDataFile = new TextAsset(Bundled());
		loader.iosXmlDataFile = new TextAsset(Bundled("7"));
		return loader;
	}

	static int FreePort()
	{
		// Port 0 lets the system pick an unused loopback port, which is read back and released.
		var l = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
		l.Start();
		int port = ((System.Net.IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return port;
	}

	/// <summary>
	/// Replaces every "&lt;integer&gt;30&lt;/integer&gt;" in the file, so Bundled("12") gives a
	/// delay of 12 and Bundled("twelve") gives a value that is not a number.
	/// </summary>
	static string Bundled(string timeToDelayAds = "30") =>
		File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "AdSettings.xml")).Replace("<integer>30</integer>", "<integer>" + timeToDelayAds + "</integer>");

	/// <summary>A local server that answers one request with the body.</summary>
	static string Serve(string body)
	{
		string url = "http://127.0.0.1:" + FreePort() + "/";
		var server = new System.Net.HttpListener();
		server.Prefixes.Add(url);
		server.Start();
		// Answers only the first request and then closes the listener, so a later request to this
		// URL finds nothing listening.
		server.GetContextAsync().ContinueWith(t =>
		{
			t.Result.Response.OutputStream.Write(System.Text.Encoding.UTF8.GetBytes(body));
			t.Result.Response.Close();
			server.Close();
		});
		return url;
	}

	/// <summary>Frames that take no game time, until the download has answered.</summary>
	void AwaitDownload()
	{
		// Gives up after 500 passes of about 10 ms, roughly five seconds; the sleep lets the
		// listener's thread answer while game time stands still.
		for (int i = 0; i < 500 && !Printed.Contains("Level loaded") && !Printed.Contains("Exception"); i++)
		{
			Host.Frame(0f);
			System.Threading.Thread.Sleep(10);
		}
	}

	[Fact]
	public void BundledSettingsFillAdConstantsAndLoadTheNextLevel()
	{
		Loader().isLocalXML = true;
		Frames(0.1f);
		Assert.Equal(5, AdConstants.crossPromotionPreferenceItem);
		Assert.Equal(30, AdConstants.timeToDelayAds);
		Assert.Equal("ca-app-pub-0000000000000000/1000000002", AdConstants.interstitalUnitId);
		Assert.Equal("com.example.game", AdConstants.packageName);
		Assert.Equal("2", AdConstants.fOnGameoverInterstitalVideo);
		Assert.Equal("0", AdConstants.fOnPlayingBanner);
		GameObject ui = GameObject.FindGameObjectWithTag("UI");
		Assert.NotNull(ui.GetComponent<AdController>());
		Assert.NotNull(ui.GetComponent<AdManager>());
		Assert.Equal(1, Application.loadedLevel);
		Assert.Contains("Ad loaded: ca-app-pub-0000000000000000/1000000001", Printed);
	}

	[Fact]
	public void ServedSettingsAreLoadedOnceAndTheLevelLoadsOnce()
	{
		Loader().androidLinkXML = Serve(Bundled("12"));
		AwaitDownload();
		// Seven more seconds must neither load the level again nor overwrite the served 12.
		Frames(7f);
		Assert.Equal(12, AdConstants.timeToDelayAds);
		Assert.Equal(2, Printed.Split("Level loaded: 1").Length);
	}

	[Fact]
	public void IosTakesItsOwnLinkAndBundledFile()
	{
		Host.Platform = RuntimePlatform.IPhonePlayer;
		// On the iPhone platform only iosLinkXML is set, so the served 12 shows that this link was
		// used.
		Loader().iosLinkXML = Serve(Bundled("12"));
		AwaitDownload();
		Assert.Equal(12, AdConstants.timeToDelayAds);

		Host.Reset();
		Host.Platform = RuntimePlatform.IPhonePlayer;
		// From a fresh host the local read gives 7, which only the iOS bundled file holds.
		Loader().isLocalXML = true;
		Host.Frame();
		Assert.Equal(7, AdConstants.timeToDelayAds);
	}

	[Fact]
	public void ServedSettingsThatDoNotParseFallBackToTheBundledFile()
	{
		// The served delay does not parse, so the loader falls back to the bundled 30 and still
		// loads level 1 once.
		Loader().androidLinkXML = Serve(Bundled("twelve"));
		AwaitDownload();
		Frames(6f);
		Assert.Equal(30, AdConstants.timeToDelayAds);
		Assert.Equal(2, Printed.Split("Level loaded: 1").Length);
	}

	[Fact]
	public void FailedDownloadFallsBackToTheBundledFileAfterTheWait()
	{
		// Nothing listens on this port, so the download fails. The -1 marker stays and level 0
		// remains through 4.9 s; two seconds later the bundled 30 is set and level 1 has loaded
		// once, so the fallback comes between 4.9 and 6.9 s.
		Loader().androidLinkXML = "http://127.0.0.1:" + FreePort() + "/";
		AdConstants.timeToDelayAds = -1;
		Frames(4.9f);
		Assert.Equal(-1, AdConstants.timeToDelayAds);
		Assert.Equal(0, Application.loadedLevel);
		Frames(2f);
		Assert.Equal(30, AdConstants.timeToDelayAds);
		Assert.Equal(2, Printed.Split("Level loaded: 1").Length);
	}
}

public class AdStateTests : Scene
{
	const string Static = "ca-static", Video = "ca-video", Cross = "ca-cross";

	/// <summary>
	/// Short unit ids and links make each printed line name the ad that was chosen. A last ad at
	/// -100 with a 30 s delay puts the cooldown long past, and one frame starts the components.
	/// </summary>
	static AdManager Controller(string crossPromoUnitId = Cross, string rewardedUnitId = "ca-rewarded")
	{
		AdConstants.bannerUnitId = "ca-banner";
		AdConstants.interstitalUnitId = Static;
		AdConstants.interstitalVideoUnitId = Video;
		AdConstants.crossPromoUnitId = crossPromoUnitId;
		AdConstants.rewardedVideoUnitId = rewardedUnitId;
		AdConstants.developerAccountLink = "market://dev";
		AdConstants.promotedGameLink = "market://promoted";
		AdConstants.timeToDelayAds = 30;
		AdConstants.timeWhenLastAdShowed = -100;
		GameObject ui = new GameObject("AdController") { tag = "UI" };
		ui.AddComponent<AdController>();
		AdManager manager = ui.AddComponent<AdManager>();
		Host.Frame();
		return manager;
	}

	/// <summary>
	/// ChangeState takes no argument, so the state is written to AdConstants.currentState before
	/// the call.
	/// </summary>
	static void Change(AdManager manager, AdConstants.States state)
	{
		AdConstants.currentState = state;
		manager.ChangeState();
	}

	/// <summary>
	/// Fills the rank strings that each state checks. In the first test, video "2" and static "1"
	/// show only the static ad, so rank 1 is tried first.
	/// </summary>
	static void Priorities(string banner, string cross, string video, string still)
	{
		AdConstants.fOnGameoverBanner = AdConstants.fOnMainMenuBanner = banner;
		AdConstants.fOnGameoverCrossPromotion = cross;
		AdConstants.fOnGameoverInterstitalVideo = video;
		AdConstants.fOnGameoverInterstitalStatic = AdConstants.fOnBecomeActiveInterstitalStatic = still;
	}

	[Fact]
	public void GameOverShowsOnlyTheFirstInterstitialByPriority()
	{
		AdManager manager = Controller();
		Priorities("", "", "2", "1");
		Change(manager, AdConstants.States.OnGameOver);
		Assert.Contains("Ad shown: interstitial " + Static, Printed);
		Assert.DoesNotContain("Ad shown: interstitial " + Video, Printed);
		Assert.False(AdConstants.shouldAdDisplay);

		// The next game over inside the cooldown shows none.
		Frames(1f);
		Change(manager, AdConstants.States.OnGameOver);
		Assert.Equal(2, Printed.Split("Ad shown").Length);
	}

	[Fact]
	public void CooldownAdsOffAndTheStatesThatPassThem()
	{
		AdManager manager = Controller();
		// Cross promotion ranked "1" with preference item 1 opens the developer link, and that
		// counts as an ad: the last-shown time becomes the current time.
		AdConstants.crossPromotionPreferenceItem = 1;
		Priorities("", "1", "", "");
		Change(manager, AdConstants.States.OnGameOver);
		Assert.Contains("OpenURL: market://dev", Printed);
		Assert.Equal(Time.time, AdConstants.timeWhenLastAdShowed);

		// Inside the cooldown after the cross-promotion nothing shows, but on becoming active.
		Frames(1f);
		Priorities("", "", "", "1");
		Change(manager, AdConstants.States.OnGameOver);
		Assert.Contains("did not show the ad.OnGameOver", Printed);
		Assert.DoesNotContain("Ad shown", Printed);
		Change(manager, AdConstants.States.OnBecomeActive);
		Assert.Contains("Ad shown: interstitial " + Static, Printed);

		// With ads off only more games goes on.
		Host.Frame();
		// The cooldown is moved back into the past, so only AdsOn set to 0 explains why the three
		// ad states print nothing.
		AdConstants.timeWhenLastAdShowed = -100;
		AdConstants.moreGamesPreferenceItem = 2;
		PlayerPrefs.SetInt("AdsOn", 0);
		int printed = Printed.Length;
		foreach (AdConstants.States state in new[] { AdConstants.States.OnGameOver, AdConstants.States.OnMainMenu, AdConstants.States.OnBecomeActive })
			Change(manager, state);
		Assert.Equal(printed, Printed.Length);
		Change(manager, AdConstants.States.OnMoreGames);
		Assert.Contains("OpenURL: market://promoted", Printed.Substring(printed));

		// The main menu's banner "0" hides the banner; elsewhere "0" does nothing.
		PlayerPrefs.SetInt("AdsOn", 1);
		AdConstants.timeWhenLastAdShowed = -100;
		Priorities("0", "", "", "");
		Change(manager, AdConstants.States.OnGameOver);
		Assert.DoesNotContain("Banner hidden", Printed);
		Change(manager, AdConstants.States.OnMainMenu);
		Assert.Contains("Banner hidden: ca-banner", Printed);
	}

	[Fact]
	public void CrossPromotionAndMoreGamesByPreference()
	{
		// Items 1 to 5 are tried on both methods, and each call must stamp the last-shown time.
		// The table gives each item's expected line: developer link, promoted link, item 3
		// (checked by the MoreGamesMenu clone instead), then the video and cross-promotion
		// interstitials.
		AdController controller = Controller().GetComponent<AdController>();
		for (int item = 1; item <= 5; item++)
		{
			AdConstants.crossPromotionPreferenceItem = AdConstants.moreGamesPreferenceItem = item;
			foreach (Action show in new Action[] { controller.ShowCrossPromotionAd, controller.ShowMoreGames })
			{
				Host.Frame();
				int before = Printed.Length;
				show();
				string shown = Printed.Substring(before);
				Assert.Equal(Time.time, AdConstants.timeWhenLastAdShowed);
				Assert.Contains(new[] { "OpenURL: market://dev", "OpenURL: market://promoted", "", "Ad shown: interstitial " + Video, "Ad shown: interstitial " + Cross }[item - 1], shown);
				if (item == 3)
					Assert.NotNull(Found("MoreGamesMenu(Clone)"));
			}
		}
	}

	[Fact]
	public void FailedCrossPromotionIsRetriedThreeTimesThreeSecondsApart()
	{
		// Item 5 with an empty cross-promo id fails to load. Two failures are logged at once, a
		// third between 2.9 and 3.1 s, two more by 9.1 s and none more by 19.1 s: three retries,
		// three seconds apart.
		AdConstants.crossPromotionPreferenceItem = 5;
		Controller("").GetComponent<AdController>().ShowCrossPromotionAd();
		int Failures() => Printed.Split("Ad failed to load").Length - 1;
		Assert.Equal(2, Failures());
		Frames(2.9f);
		Assert.Equal(2, Failures());
		Frames(0.2f);
		Assert.Equal(3, Failures());
		Frames(6f);
		Assert.Equal(5, Failures());
		Frames(10f);
		Assert.Equal(5, Failures());
	}

	[Fact]
	public void RewardedVideoAndBanner()
	{
		AdController controller = Controller().GetComponent<AdController>();
		Assert.Contains("Ad loaded: ca-banner", Printed);
		controller.ShowBannerAd();
		controller.HideBannerAd();
		Assert.Contains("Banner shown: ca-banner" + Environment.NewLine + "Banner hidden: ca-banner", Printed);
		controller.ShowRewardedVideo();
		Assert.Contains("Ad shown: rewarded video ca-rewarded", Printed);
		Assert.Contains("video rewarded", Printed);

		Host.Reset();
		// With an empty rewarded id, only lines printed after the call are checked: a load failure
		// and no shown ad.
		controller = Controller(rewardedUnitId: "").GetComponent<AdController>();
		int before = Printed.Length;
		controller.ShowRewardedVideo();
		Assert.DoesNotContain("Ad shown", Printed.Substring(before));
		Assert.Contains("Ad failed to load", Printed.Substring(before));
	}
}
