// Stand-in for the Google Mobile Ads plugin (an ad service): an ad loads when its unit id is not
// empty and fails to load when it is; showing an ad prints it.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() => new AdRequest();
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public enum AdPosition { Top, Bottom }

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	/// <summary>Loading, with its events, shared by every kind of ad.</summary>
	public abstract class Ad
	{
		protected string unitId;
		protected bool loaded;
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening, OnAdStarted, OnAdRewarded, OnAdClosed, OnAdLeavingApplication;
		public bool IsLoaded() => loaded;

		protected void Load(string id)
		{
			unitId = id;
			loaded = !string.IsNullOrEmpty(id);
			Debug.Log(loaded ? "Ad loaded: " + id : "Ad failed to load: no unit id");
			if (loaded)
				OnAdLoaded?.Invoke(this, EventArgs.Empty);
			else
				OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No ad unit id" });
		}

		/// <summary>Shows a loaded ad once; the person watches it to the end and closes it.</summary>
		protected void Present(string kind, bool rewarded)
		{
			if (!loaded)
				return;
			loaded = false;
			Debug.Log("Ad shown: " + kind + " " + unitId);
			OnAdOpening?.Invoke(this, EventArgs.Empty);
			OnAdStarted?.Invoke(this, EventArgs.Empty);
			if (rewarded)
				OnAdRewarded?.Invoke(this, EventArgs.Empty);
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}

	public class InterstitialAd : Ad
	{
		readonly string id;
		public InterstitialAd(string adUnitId) => id = adUnitId;
		public void LoadAd(AdRequest request) => Load(id);
		public void Show() => Present("interstitial", false);
	}

	public class RewardBasedVideoAd : Ad
	{
		static RewardBasedVideoAd instance;
		static RewardBasedVideoAd() => Host.Resetting += () => instance = null;
		public static RewardBasedVideoAd Instance => instance ?? (instance = new RewardBasedVideoAd());
		public void LoadAd(AdRequest request, string adUnitId) => Load(adUnitId);
		public void Show() => Present("rewarded video", true);
	}

	public class BannerView : Ad
	{
		readonly string id;
		public BannerView(string adUnitId, AdSize adSize, AdPosition adPosition) => id = adUnitId;
		public void LoadAd(AdRequest request) => Load(id);
		public void Show() => Debug.Log("Banner shown: " + unitId);
		public void Hide() => Debug.Log("Banner hidden: " + unitId);
		public void Destroy() => Debug.Log("Banner destroyed: " + unitId);
	}
}
