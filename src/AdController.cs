/*
 * Loads and shows Google Mobile Ads units: three interstitials (static, video, cross-promo), one
 * rewarded video and a top banner. Start keeps the controller across scene loads, builds one
 * reusable AdRequest per interstitial and rewarded slot, and then starts a load for every unit.
 * Each Show method shows an ad only if it is loaded, then starts another load so a later call may
 * find one ready. Shows also write the static AdConstants.shouldAdDisplay and timeWhenLastAdShowed
 * fields. ShowAdmobCrossPromo and the load-failure handler share the retry state in
 * isShowCrossPromoAd and try3Times.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using GoogleMobileAds.Api;

public class AdController : MonoBehaviour
{
	/// <summary>
	/// Checked by Interstitial_OnAdClosed to decide whether a close counts as a watched reward
	/// video.
	/// </summary>
	private bool rewardVideo;

	// ----------------------ad video--------------------------//
	private InterstitialAd interstitialStatic;
	private InterstitialAd interstitialVideo;
	private InterstitialAd interstitialCrossPromo;

	/// <summary>
	/// These requests are built once in Start and passed to every load of the matching unit, so
	/// they must exist before any Request or Show call.
	/// </summary>
	private AdRequest interstitialStaticrequest;
	private AdRequest interstitialVideoRequest;
	private AdRequest interstitalCrossPromoRequest;
	private AdRequest rewardedVideoRequest;

	private RewardBasedVideoAd rewardBasedVideo;
	/// <summary>
	/// Makes RequestRewardedVideoAd attach handlers and run its first load only once.
	/// </summary>
	private bool rewardBasedEventHandlersSet;

	private BannerView bannerView;

	/// <summary>
	/// Retries of a pending cross-promo show, from 0 to 3. It is reset when the ad shows or when a
	/// failure arrives with the count already at 3.
	/// </summary>
	private int try3Times = 0;
	/// <summary>
	/// True while a cross-promo show has been asked for but no loaded ad was ready.
	/// </summary>
	private bool isShowCrossPromoAd;

	// Use this for initialization
	void Start()
	{
		// Keeps this component, and the ad objects it holds, alive across scene loads.
		DontDestroyOnLoad(this);

		interstitialStaticrequest = new AdRequest.Builder().Build();
		interstitialVideoRequest = new AdRequest.Builder().Build();
		interstitalCrossPromoRequest = new AdRequest.Builder().Build();
		rewardedVideoRequest = new AdRequest.Builder().Build();
		// The requests above must be built first, because each Request method passes one of them
		// to LoadAd.
		RequestInterstitalStaticAd();


		RequestRewardedVideoAd();

		RequestCrossPromotionAd();

		RequestInterstitalVideoAd();

		RequestBannerAd();
	}

	/// <summary>
	/// Each call creates a new InterstitialAd and attaches the handlers to that new instance only.
	/// The field then refers to the new ad.
	/// </summary>
	private void RequestCrossPromotionAd()
	{
		interstitialCrossPromo = new InterstitialAd(AdConstants.crossPromoUnitId);
		interstitialCrossPromo.OnAdClosed += Interstitial_OnAdLoaded;
		interstitialCrossPromo.OnAdFailedToLoad += Interstitial_OnAdFailedToLoad;
		interstitialCrossPromo.OnAdLoaded += Interstitial_OnAdLoaded;
		interstitialCrossPromo.LoadAd(interstitalCrossPromoRequest);
	}

	/// <summary>
	/// Preference value 1 opens the developer page, 2 opens the promoted game, 3 instantiates the
	/// MoreGamesMenu prefab, 4 shows the interstitial video and 5 shows the AdMob cross promo. Any
	/// other value shows nothing.
	/// </summary>
	public void ShowCrossPromotionAd()
	{
		if (AdConstants.crossPromotionPreferenceItem == 1)
		{
			Application.OpenURL(AdConstants.developerAccountLink);
		}

		else if (AdConstants.crossPromotionPreferenceItem == 2)
		{
			Application.OpenURL(AdConstants.promotedGameLink);
		}
		else if (AdConstants.crossPromotionPreferenceItem == 3)
		{
			Instantiate(Resources.Load("Menus/MoreGamesMenu"));
		}
		else if (AdConstants.crossPromotionPreferenceItem == 4)
		{
			ShowInterstitalVideoAd();
		}
		else if (AdConstants.crossPromotionPreferenceItem == 5)
		{
			ShowAdmobCrossPromo();
		}
		// The time is stamped for every preference value, including ones that show nothing, such
		// as 0.
		AdConstants. timeWhenLastAdShowed = Time.time;
	}

	/// <summary>
	/// Marks a show as pending and shows the ad only if it is loaded. Either way it creates and
	/// loads a fresh cross-promo ad. If that load fails while the show is pending, the failure
	/// handler calls this method again after 3 seconds. The first call plus three retries means at
	/// most four attempts.
	/// </summary>
	public void ShowAdmobCrossPromo()
	{
		isShowCrossPromoAd = true;
		if (interstitialCrossPromo.IsLoaded())
		{
			isShowCrossPromoAd = false;
			try3Times = 0;
			interstitialCrossPromo.Show();
		}
		RequestCrossPromotionAd();
	}


	private void RequestInterstitalStaticAd()
	{
		interstitialStatic = new InterstitialAd(AdConstants.interstitalUnitId);
		interstitialStatic.OnAdClosed += Interstitial_OnAdLoaded;
		interstitialStatic.OnAdFailedToLoad += Interstitial_OnAdFailedToLoad;
		interstitialStatic.OnAdLoaded += Interstitial_OnAdLoaded;
		interstitialStatic.LoadAd(interstitialStaticrequest);
	}

	/// <summary>
	/// Only a loaded ad clears shouldAdDisplay and stamps the time. Every call reloads the same
	/// instance with the same request, including after a show.
	/// </summary>
	public void ShowInterstitialStaticAd()
	{
		if (interstitialStatic.IsLoaded())
		{
			interstitialStatic.Show();
			AdConstants.shouldAdDisplay = false;
			AdConstants.timeWhenLastAdShowed = Time.time;
		}
		interstitialStatic.LoadAd(interstitialStaticrequest);
	}

	private void RequestInterstitalVideoAd()
	{
		interstitialVideo = new InterstitialAd(AdConstants.interstitalVideoUnitId);
		interstitialVideo.OnAdClosed += Interstitial_OnAdLoaded;
		interstitialVideo.OnAdFailedToLoad += Interstitial_OnAdFailedToLoad;
		interstitialVideo.OnAdLoaded += Interstitial_OnAdLoaded;
		interstitialVideo.LoadAd(interstitialVideoRequest);
	}

	/// <summary>
	/// Works like ShowInterstitialStaticAd, but for the video interstitial unit.
	/// </summary>
	public void ShowInterstitalVideoAd()
	{
		if (interstitialVideo.IsLoaded())
		{
			interstitialVideo.Show();
			AdConstants.shouldAdDisplay = false;
			AdConstants.timeWhenLastAdShowed = Time.time;
		}
		interstitialVideo.LoadAd(interstitialVideoRequest);
	}

	/// <summary>
	/// Attached to both the loaded and the closed events of each interstitial, so both events run
	/// no code.
	/// </summary>
	private void Interstitial_OnAdLoaded(object sender, EventArgs e)
	{
	}

	/// <summary>
	/// Fires for failed loads of all three interstitials. It retries only while a cross-promo show
	/// is pending, at most 3 times, 3 seconds apart. After the third retry the pending flag and the
	/// count are cleared, as after a show.
	/// </summary>
	void Interstitial_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
	{
		if (try3Times < 3 && isShowCrossPromoAd) {
			try3Times++;
			// Invoke finds the method by its string name, so renaming ShowAdmobCrossPromo stops
			// the retry without any compile error.
			Invoke ("ShowAdmobCrossPromo", 3f);
		}
		else if(try3Times == 3)
		{
			isShowCrossPromoAd = false;
			try3Times = 0;
		}
	}

	void Interstitial_OnAdClosed(object sender, EventArgs e)
	{
		#region Support Reward
		if (rewardVideo)
		{
			SawCompleteVideo();
		}
		#endregion
	}

	/// <summary>
	/// After the first call this does nothing, so later loads come only from ShowRewardedVideo.
	/// </summary>
	private void RequestRewardedVideoAd()
	{
		if (!rewardBasedEventHandlersSet)
		{

			rewardBasedVideo = RewardBasedVideoAd.Instance;

			// RewardBasedVideoAd is a singleton, so handlers should only be set once.
			rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
			rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
			rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
			rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
			rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
			rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
			rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

			// Load the rewarded video ad with the request.
			rewardBasedVideo.LoadAd(rewardedVideoRequest, AdConstants.rewardedVideoUnitId);
			rewardBasedEventHandlersSet = true;
		}
	}


    /// <summary>
    /// Needs RequestRewardedVideoAd to have run so that rewardBasedVideo is set. If no video is
    /// loaded it calls NoVideoAvailable. It always starts a new load with the stored request.
    /// </summary>
    public void ShowRewardedVideo()
	{
		if (rewardBasedVideo.IsLoaded())
		{
			rewardBasedVideo.Show();
		}
		else
		{
			NoVideoAvailable();
		}
		rewardBasedVideo.LoadAd(rewardedVideoRequest, AdConstants.rewardedVideoUnitId);
	}
	public void HandleRewardBasedVideoLoaded(object sender, EventArgs e)
	{
		Debug.Log("///////// video loaded. ");
	}

	public void HandleRewardBasedVideoFailedToLoad(object sender, EventArgs e)
	{
	}

	public void HandleRewardBasedVideoOpened(object sender, EventArgs e)
	{
		Debug.Log("//////// video open. ");
	}

	/// <summary>
	/// The reward is granted here, from the OnAdRewarded event, and not when the video closes.
	/// </summary>
	public void HandleRewardBasedVideoRewarded(object sender, EventArgs e)
	{
		SawCompleteVideo();
		Debug.Log("//////// video rewarded. ");
	}

	public void HandleRewardBasedVideoStarted(object sender, EventArgs e)
	{
		Debug.Log("////// video start. ");
	}

	public void HandleRewardBasedVideoClosed(object sender, EventArgs e)
	{
		Debug.Log("//////// video close. ");
	}

	public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs e)
	{
		Debug.Log("///////// left applciaton. ");
	}


	/// <summary>
	/// Hide and Show act on whichever banner RequestBannerAd created last.
	/// </summary>
	public void HideBannerAd()
	{
		bannerView.Hide();
	}

	public void RequestBannerAd()
	{
		// Each call replaces bannerView with a new banner, and destroys the previous one.
		if (bannerView != null)
		{
			bannerView.Destroy();
		}
		// SmartBanner sizes the banner to the screen width, at the top edge.
		bannerView = new BannerView(AdConstants.bannerUnitId, AdSize.SmartBanner, AdPosition.Top);
		// Unlike the other units, the banner gets a fresh request on each call.
		AdRequest request = new AdRequest.Builder().Build();
		// Load the banner with the request.
		bannerView.LoadAd(request);
	}

	public void ShowBannerAd()
	{
		bannerView.Show();
	}

	/// <summary>
	/// Draws a two-column test panel of immediate-mode buttons. Each action runs on the frame its
	/// button is clicked. Sizes are screen fractions: on a 1080x1920 screen each button is 378x288,
	/// with column one at x 108 and column two at x 594. Rows step by 0.175 of the height and
	/// buttons are 0.15 tall, which leaves a 0.025 gap.
	/// </summary>
	public void OnGUIs()
	{
		GUIStyle textStatus = new GUIStyle();
		Rect rect = new Rect(0, 0, Screen.width, Screen.height);
		textStatus.alignment = TextAnchor.LowerRight;
		// The cast truncates: a 1920 screen height gives 115.2 and then a font size of 115.
		textStatus.fontSize = (int)(Screen.height * 0.06);
		textStatus.normal.textColor = new Color(0.0f, 0.0f, 0.5f, 1.0f);
		string text = string.Format("{0:0.} fps", string.Empty);
		GUI.Label(rect, text, textStatus);

		// This changes the shared GUI skin, so every later GUI.Button uses this font size.
		GUI.skin.button.fontSize = (int)(0.035f * Screen.width);

		float buttonWidth = 0.35f * Screen.width;
		float buttonHeight = 0.15f * Screen.height;
		float columnOnePosition = 0.1f * Screen.width;
		float columnTwoPosition = 0.55f * Screen.width;

		// Put the buttons on the screen.
		Rect button = new Rect(columnOnePosition, 0.05f * Screen.height, buttonWidth, buttonHeight);
		if (GUI.Button(button, "Request\nBanner"))
		{
			RequestBannerAd();
		}

		button.y = 0.225f * Screen.height;
		if (GUI.Button(button, "Destroy\nBanner"))
		{
			bannerView.Destroy();
		}

		button.y = 0.4f * Screen.height;
		if (GUI.Button(button, "Request\nInterstitial"))
		{
			RequestInterstitalStaticAd();
		}

		button.y = 0.575f * Screen.height;
		if (GUI.Button(button, "Show\nInterstitial"))
		{
			ShowInterstitialStaticAd();
		}

		button.y = 0.75f * Screen.height;
		if (GUI.Button(button, "Destroy\nInterstitial"))
		{
		}

		// Put the buttons on the screen.
		button = new Rect(columnTwoPosition, 0.05f * Screen.height, buttonWidth, buttonHeight);
		if (GUI.Button(button, "Request Interstiatl\n Video Ad"))
		{
			RequestInterstitalVideoAd();
		}

		button.y = 0.225f * Screen.height;
		if (GUI.Button(button, "Show Interstail\n Video Ad"))
		{
			ShowInterstitalVideoAd();
		}

		button.y = 0.4f * Screen.height;
		if (GUI.Button(button, "Request\nRewarded Video"))
		{
			RequestRewardedVideoAd();
		}

		button.y = 0.575f * Screen.height;
		if (GUI.Button(button, "Show\nRewarded Video"))
		{
			ShowRewardedVideo();
		}

		Rect label = new Rect(columnTwoPosition, 0.925f * Screen.height, buttonWidth, 0.05f * Screen.height);
		GUI.Label(label, string.Empty);
	}


	/// <summary>
	/// Uses the same value-to-action mapping as ShowCrossPromotionAd but reads
	/// moreGamesPreferenceItem, so the two entry points are set separately.
	/// </summary>
	public void ShowMoreGames()
	{
		if (AdConstants.moreGamesPreferenceItem == 1)
		{
			Application.OpenURL(AdConstants.developerAccountLink);
		}
		else if (AdConstants.moreGamesPreferenceItem == 2)
		{
			Application.OpenURL(AdConstants.promotedGameLink);
		}
		else if (AdConstants.moreGamesPreferenceItem == 3)
		{
			Instantiate(Resources.Load("Menus/MoreGamesMenu"));
		}
		else if (AdConstants.moreGamesPreferenceItem == 4)
		{
			ShowInterstitalVideoAd();
		}
		else if (AdConstants.moreGamesPreferenceItem == 5)
		{
			ShowAdmobCrossPromo();
		}

		AdConstants.timeWhenLastAdShowed = Time.time;
	}

	/// <summary>
	/// Called by ShowRewardedVideo when no video is loaded. It has an empty body.
	/// </summary>
	private void NoVideoAvailable()
	{
	}

	private void SawCompleteVideo()
	{
	}

	private void DidntSawCompleteVideo()
	{
	}
}
