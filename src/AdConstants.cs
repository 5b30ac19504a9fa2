/// <summary>
/// The ad settings that AdloadPlistData reads from the plist, and the state AdManager works on. An
/// empty string turns that ad off in that state.
/// </summary>
public static class AdConstants
{
	public enum States { OnBecomeActive, OnGameOver, OnHalfSummaryMenu, OnMainMenu, OnMoreGames, OnPause, OnPlaying }

	public static States currentState;

	public static int adAfterPlay;
	public static int moreGamesPreferenceItem;
	public static int crossPromotionPreferenceItem;
	public static string developerAccountLink = string.Empty;
	public static string promotedGameLink = string.Empty;
	public static string configFileUrl = string.Empty;
	public static int timeToDelayAds;

	public static string bannerUnitId = string.Empty;
	public static string interstitalUnitId = string.Empty;
	public static string interstitalVideoUnitId = string.Empty;
	public static string crossPromoUnitId = string.Empty;
	public static string rewardedVideoUnitId = string.Empty;
	public static string packageName = string.Empty;

	public static string fOnBecomeActiveBanner = string.Empty;
	public static string fOnBecomeActiveCrossPromotion = string.Empty;
	public static string fOnBecomeActiveInterstitalVideo = string.Empty;
	public static string fOnBecomeActiveInterstitalStatic = string.Empty;
	public static float fOnBecomeActiveShowAfterCount;

	public static string fOnGameoverBanner = string.Empty;
	public static string fOnGameoverCrossPromotion = string.Empty;
	public static string fOnGameoverInterstitalVideo = string.Empty;
	public static string fOnGameoverInterstitalStatic = string.Empty;
	public static float fOnGameoverShowAfterCount;

	public static string fOnHalfSummaryMenuBanner = string.Empty;
	public static string fOnHalfSummaryMenuCrossPromotion = string.Empty;
	public static string fOnHalfSummaryMenuInterstitalVideo = string.Empty;
	public static string fOnHalfSummaryMenuInterstitalStatic = string.Empty;
	public static float fOnHalfSummaryMenuShowAfterCount;

	public static string fOnMainMenuBanner = string.Empty;
	public static string fOnMainMenuCrossPromotion = string.Empty;
	public static string fOnMainMenuInterstitalVideo = string.Empty;
	public static string fOnMainMenuInterstitalStatic = string.Empty;
	public static float fOnMainMenuShowAfterCount;

	public static string fOnPauseBanner = string.Empty;
	public static string fOnPauseCrossPromotion = string.Empty;
	public static string fOnPauseInterstitalVideo = string.Empty;
	public static string fOnPauseInterstitalStatic = string.Empty;
	public static float fOnPauseShowAfterCount;

	public static string fOnPlayingBanner = string.Empty;
	public static string fOnPlayingCrossPromotion = string.Empty;
	public static string fOnPlayingInterstitalVideo = string.Empty;
	public static string fOnPlayingInterstitalStatic = string.Empty;
	public static float fOnPlayingShowAfterCount;

	/// <summary>
	/// Set true at the start of each state change; a shown interstitial clears it.
	/// </summary>
	public static bool shouldAdDisplay;
	public static int adPriorityNumber;
	public static float timeWhenLastAdShowed;
}
