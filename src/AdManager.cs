/*
 * Turns the app state in AdConstants.currentState into ad calls on the AdController found on the
 * "UI"-tagged object. ChangeState runs priority passes, and each per-state method reads its
 * settings, which are text numbers. The ad types whose number matches the pass run. The passes and
 * AdController share static state in AdConstants: adPriorityNumber is set before each per-state
 * call, shouldAdDisplay is set true here and cleared when an interstitial shows, and
 * timeWhenLastAdShowed is stamped by AdController and read for the cooldown. Callers must set
 * currentState before calling ChangeState.
 */
using UnityEngine;

using System.Collections;

/// <summary>
/// Chooses which ads to run for AdConstants.currentState, in priority order, and uses the cooldown
/// to space them out.
/// </summary>
public class AdManager : MonoBehaviour
{
	
	void Awake()
	{
		// Lives across scenes like AdController, so ChangeState can be called from any scene.
		DontDestroyOnLoad(this);
	}

	// Use this for initialization
	void Start()
	{
		// The coroutine is started by its name string, so renaming Hold stops it from starting
		// without a compile error.
		StartCoroutine("Hold");
	}

	#region Hold game
	/// <summary>
	/// Start does not wait for this coroutine. It finishes after its 2-second wait and does nothing
	/// after that.
	/// </summary>
	IEnumerator Hold()
	{
		yield return new WaitForSeconds(2.0f);
	}
	#endregion

	/// <summary>
	/// Reads currentState and returns nothing. The more-games and become-active branches run before
	/// the cooldown check, and the other states run after it.
	/// </summary>
	public void ChangeState()
	{
		// More-games requests skip the shouldDisplayAds gate. Every other state stops here when ads
		// are off.
		if (AdConstants.currentState != AdConstants.States.OnMoreGames && !ControllerScript.shouldDisplayAds())
		{
			return;
		}

		if (AdConstants.currentState == AdConstants.States.OnMoreGames)
		{
			AdConstants.shouldAdDisplay = true;
			MoreGames();
		}
		else if(AdConstants.currentState == AdConstants.States.OnBecomeActive)
		{
			AdConstants.shouldAdDisplay = true;
			// Passes 1 to 3 run here before the cooldown check, so become-active ads are not held
			// back by timeToDelayAds.
			for (int ii = 1; ii < 4; ii++)
			{
				AdConstants.adPriorityNumber = ii;
				OnBecomeActiveAd();
			}
		}
		// Cooldown check. With timeToDelayAds 30, a last ad at 100 s and now 120 s, 20 < 30, so
		// nothing is shown.
		if (AdConstants.timeToDelayAds > Time.time - AdConstants.timeWhenLastAdShowed)
		{
			Debug.Log("did not show the ad."+AdConstants.currentState);
			// This return also comes after more-games and become-active calls, whose ads have
			// already run. ShowMoreGames stamps timeWhenLastAdShowed with Time.time, so when
			// timeToDelayAds is positive a more-games call always ends here with this log.
			return;
		}

		Debug.Log("current state is. "+AdConstants.currentState);

		if (AdConstants.currentState == AdConstants.States.OnGameOver)
		{
			AdConstants.shouldAdDisplay = true;
			// Passes 1 to 3 run each ad type whose configured number matches the pass. A shown
			// interstitial clears shouldAdDisplay, so later passes show nothing more.
			for(int ii=1;ii<4;ii++)
			{
				AdConstants.adPriorityNumber = ii;
				OnGameoverAd();
			}
		}

		else if(AdConstants.currentState == AdConstants.States.OnHalfSummaryMenu)
		{
			AdConstants.shouldAdDisplay = true;
			for (int ii = 1; ii < 4; ii++)
			{
				AdConstants.adPriorityNumber = ii;
				OnHalfSummaryMenuAd();
			}
		}
		else if(AdConstants.currentState == AdConstants.States.OnPause)
		{
			AdConstants.shouldAdDisplay = true;
			for (int ii = 1; ii < 4; ii++)
			{
				AdConstants.adPriorityNumber = ii;
				OnPauseAd();
			}
		}
		else if(AdConstants.currentState == AdConstants.States.OnPlaying)
		{
			AdConstants.shouldAdDisplay = true;
			for (int ii = 1; ii < 4; ii++)
			{
				AdConstants.adPriorityNumber = ii;
				OnPlayingAd();
			}
		}
		else if (AdConstants.currentState == AdConstants.States.OnMainMenu)
		{
			AdConstants.shouldAdDisplay = true;
			// Only the main menu starts at pass 0, so a banner value of "0" hides the banner only
			// here. In the other states "0" never matches and the banner is left as it is.
			for (int ii = 0; ii < 4; ii++)
			{
				AdConstants.adPriorityNumber = ii;
				OnMainMenuAd();
			}
		}
	}

	/// <summary>
	/// Example with banner "1", video "2" and static "2". Pass 1 shows the banner. In pass 2, if
	/// the video is loaded, it shows and clears shouldAdDisplay, so the static check is skipped. If
	/// the video is not loaded, the static ad is tried in the same pass. Pass 3 then shows nothing
	/// more.
	/// </summary>
	public void OnGameoverAd()
	{
		// Empty strings mean the ad type is off in this state. Any other non-numeric text makes
		// int.Parse throw.
		if (AdConstants.fOnGameoverBanner != string.Empty && int.Parse(AdConstants.fOnGameoverBanner) == AdConstants.adPriorityNumber&&AdConstants.shouldAdDisplay)
		{
			if (int.Parse(AdConstants.fOnGameoverBanner) == 0)
			{
				// This needs a "UI"-tagged object with an AdController that has already requested
				// a banner.
				GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().HideBannerAd();
			}
			else
			{
				// Showing the banner leaves shouldAdDisplay set, so an interstitial can still show
				// in the same or a later pass.
				GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowBannerAd();
			}
		}
		// The banner, cross-promo, video and static checks run in this order within one priority
		// pass.
		if (AdConstants.fOnGameoverCrossPromotion != string.Empty && int.Parse(AdConstants.fOnGameoverCrossPromotion) == AdConstants.adPriorityNumber&&AdConstants.shouldAdDisplay)
		{
			GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowCrossPromotionAd();
		}

		// ShowCrossPromotionAd clears shouldAdDisplay only through its preference-4 path, and only
		// when the video is loaded. After a cross-promo, the video and static checks here can
		// still fire.
		if (AdConstants.fOnGameoverInterstitalVideo != string.Empty && int.Parse(AdConstants.fOnGameoverInterstitalVideo) == AdConstants.adPriorityNumber&&AdConstants.shouldAdDisplay)
		{
			GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowInterstitalVideoAd();
		}

		if (AdConstants.fOnGameoverInterstitalStatic != string.Empty && int.Parse(AdConstants.fOnGameoverInterstitalStatic) == AdConstants.adPriorityNumber&&AdConstants.shouldAdDisplay)
		{
			GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowInterstitialStaticAd();
		}
	}

	/// <summary>
	/// Uses the same pass rules as OnGameoverAd with the fOnPlaying settings. Passes start at 1 for
	/// this state, so a banner value of "0" is ignored.
	/// </summary>
	public void OnPlayingAd()
	{

		if (AdConstants.fOnPlayingBanner != string.Empty && int.Parse(AdConstants.fOnPlayingBanner) == AdConstants.adPriorityNumber && AdConstants.shouldAdDisplay)
		{
			if (int.Parse(AdConstants.fOnPlayingBanner) == 0)
			{
				GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().HideBannerAd();
			}
			else
			{
				GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowBannerAd();
			}
		}

		if (AdConstants.fOnPlayingCrossPromotion != string.Empty && int.Parse(AdConstants.fOnPlayingCrossPromotion) == AdConstants.adPriorityNumber && AdConstants.shouldAdDisplay)
		{
			GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowCrossPromotionAd();
		}

		if (AdConstants.fOnPlayingInterstitalVideo != string.Empty && int.Parse(AdConstants.fOnPlayingInterstitalVideo) == AdConstants.adPriorityNumber && AdConstants.shouldAdDisplay)
		{
			GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowInterstitalVideoAd();
		}

		if (AdConstants.fOnPlayingInterstitalStatic != string.Empty && int.Parse(AdConstants.fOnPlayingInterstitalStatic) == AdConstants.adPriorityNumber && AdConstants.shouldAdDisplay)
		{
			GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowInterstitialStaticAd();
		}
	}

	public void OnMainMenuAd()
	{

		if (AdConstants.fOnMainMenuBanner != string.Empty && int.Parse(AdConstants.fOnMainMenuBanner) == AdConstants.adPriorityNumber && AdConstants.shouldAdDisplay)
		{
			// This is reached only in pass 0. HideBannerAd needs bannerView, which
			// AdController.Start creates through RequestBannerAd.
			if (int.Parse(AdConstants.fOnMainMenuBanner) == 0)
			{
				GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().HideBannerAd();
			}
			else
			{
				GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowBannerAd();
			}
		}

		if (AdConstants.fOnMainMenuCrossPromotion != string.Empty && int.Parse(AdConstants.fOnMainMenuCrossPromotion) == AdConstants.adPriorityNumber && AdConstants.shouldAdDisplay)
		{
			GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowCrossPromotionAd();
		}

		if (AdConstants.fOnMainMenuInterstitalVideo != string.Empty && int.Parse(AdConstants.fOnMainMenuInterstitalVideo) == AdConstants.adPriorityNumber && AdConstants.shouldAdDisplay)
		{
			GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowInterstitalVideoAd();
		}

		if (AdConstants.fOnMainMenuInterstitalStatic != string.Empty && int.Parse(AdConstants.fOnMainMenuInterstitalStatic) == AdConstants.adPriorityNumber && AdConstants.shouldAdDisplay)
		{
			GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowInterstitialStaticAd();
		}
	}

	/// <summary>
	/// There is no cross-promotion check for the become-active state.
	/// </summary>
	public void OnBecomeActiveAd()
	{

		// The loop for this state starts at pass 1, so a banner value of "0" never matches and the
		// banner is left as it is.
		if (AdConstants.fOnBecomeActiveBanner != string.Empty && int.Parse(AdConstants.fOnBecomeActiveBanner) == AdConstants.adPriorityNumber && AdConstants.shouldAdDisplay)
		{
			if (int.Parse(AdConstants.fOnBecomeActiveBanner) == 0)
			{
				GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().HideBannerAd();
			}
			else
			{
				GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowBannerAd();
			}
		}

		// The video is checked before the static ad, so when both share a number and the video
		// shows, the cleared flag skips the static ad.
		if (AdConstants.fOnBecomeActiveInterstitalVideo != string.Empty && int.Parse(AdConstants.fOnBecomeActiveInterstitalVideo) == AdConstants.adPriorityNumber && AdConstants.shouldAdDisplay)
		{
			GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowInterstitalVideoAd();
		}

		if (AdConstants.fOnBecomeActiveInterstitalStatic != string.Empty && int.Parse(AdConstants.fOnBecomeActiveInterstitalStatic) == AdConstants.adPriorityNumber && AdConstants.shouldAdDisplay)
		{
			GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowInterstitialStaticAd();
		}
	}

	/// <summary>
	/// Follows the same pass rules as OnGameoverAd with the fOnPause settings. Empty strings turn
	/// an ad type off, and any other non-numeric text makes int.Parse throw.
	/// </summary>
	public void OnPauseAd()
	{

		if (AdConstants.fOnPauseBanner != string.Empty && int.Parse(AdConstants.fOnPauseBanner) == AdConstants.adPriorityNumber && AdConstants.shouldAdDisplay)
		{
			if (int.Parse(AdConstants.fOnPauseBanner) == 0)
			{
				GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().HideBannerAd();
			}
			else
			{
				GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowBannerAd();
			}
		}

		if (AdConstants.fOnPauseCrossPromotion != string.Empty && int.Parse(AdConstants.fOnPauseCrossPromotion) == AdConstants.adPriorityNumber && AdConstants.shouldAdDisplay)
		{
			GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowCrossPromotionAd();
		}

		if (AdConstants.fOnPauseInterstitalVideo != string.Empty && int.Parse(AdConstants.fOnPauseInterstitalVideo) == AdConstants.adPriorityNumber && AdConstants.shouldAdDisplay)
		{
			GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowInterstitalVideoAd();
		}

		if (AdConstants.fOnPauseInterstitalStatic != string.Empty && int.Parse(AdConstants.fOnPauseInterstitalStatic) == AdConstants.adPriorityNumber && AdConstants.shouldAdDisplay)
		{
			GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowInterstitialStaticAd();
		}
	}

	/// <summary>
	/// Follows the same pass rules as OnGameoverAd with the fOnHalfSummaryMenu settings, in the
	/// order banner, cross-promo, video, static.
	/// </summary>
	public void OnHalfSummaryMenuAd()
	{

		if (AdConstants.fOnHalfSummaryMenuBanner != string.Empty && int.Parse(AdConstants.fOnHalfSummaryMenuBanner) == AdConstants.adPriorityNumber && AdConstants.shouldAdDisplay)
		{
			if (int.Parse(AdConstants.fOnHalfSummaryMenuBanner) == 0)
			{
				GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().HideBannerAd();
			}
			else
			{
				GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowBannerAd();
			}
		}

		if (AdConstants.fOnHalfSummaryMenuCrossPromotion != string.Empty && int.Parse(AdConstants.fOnHalfSummaryMenuCrossPromotion) == AdConstants.adPriorityNumber && AdConstants.shouldAdDisplay)
		{
			GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowCrossPromotionAd();
		}

		if (AdConstants.fOnHalfSummaryMenuInterstitalVideo != string.Empty && int.Parse(AdConstants.fOnHalfSummaryMenuInterstitalVideo) == AdConstants.adPriorityNumber && AdConstants.shouldAdDisplay)
		{
			GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowInterstitalVideoAd();
		}

		if (AdConstants.fOnHalfSummaryMenuInterstitalStatic != string.Empty && int.Parse(AdConstants.fOnHalfSummaryMenuInterstitalStatic) == AdConstants.adPriorityNumber && AdConstants.shouldAdDisplay)
		{
			GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowInterstitialStaticAd();
		}
	}

	/// <summary>
	/// ShowMoreGames chooses its action from moreGamesPreferenceItem, not from the per-state
	/// settings. It stamps timeWhenLastAdShowed even when nothing is shown.
	/// </summary>
	public void MoreGames()
	{
		GameObject.FindGameObjectWithTag("UI").GetComponent<AdController>().ShowMoreGames();
	}
}
