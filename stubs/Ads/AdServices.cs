/*
 * Stand-ins for the ad services: Unity Ads (UnityEngine.Advertisements), Google Mobile Ads
 * (GoogleMobileAds.Api), Chartboost (ChartboostSDK), AdColony, AppLovin and Vungle. Each loads an
 * ad, reports it ready, and on show raises the events its SDK raises after a full view; then the
 * next ad loads, ready from the next frame on.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Keeps each network from serving again in the frame it showed an ad.</summary>
static class AdPacing
{
	static readonly Dictionary<string, int> _shownAt = new Dictionary<string, int>();
	public static void Shown(string placement) { _shownAt[placement] = Time.frameCount; }
	public static bool Ready(string placement) { return !_shownAt.TryGetValue(placement, out var frame) || Time.frameCount > frame; }
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions { public Action<ShowResult> resultCallback { get; set; } }

	public static class Advertisement
	{
		public static bool isSupported { get { return true; } }
		public static bool isInitialized { get; private set; }
		public static void Initialize(string gameId, bool testMode) { isInitialized = true; }
		public static bool IsReady(string placementId) { return isInitialized && AdPacing.Ready(placementId); }
		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Log("[unityads] shown " + placementId);
			AdPacing.Shown(placementId);
			options.resultCallback(ShowResult.Finished);
		}
	}
}

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder { public AdRequest Build() { return new AdRequest(); } }
	}

	public class InterstitialAd
	{
		readonly string _unitId;
		bool _loaded;
		public event EventHandler<EventArgs> OnAdClosed;
		public InterstitialAd(string adUnitId) { _unitId = adUnitId; }
		public void LoadAd(AdRequest request) { _loaded = true; }
		public bool IsLoaded() { return _loaded && AdPacing.Ready(_unitId); }
		public void Show()
		{
			Debug.Log("[admob] shown " + _unitId);
			AdPacing.Shown(_unitId);
			_loaded = false;
			if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
		}
		public void Destroy() { _loaded = false; }
	}
}

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation();
	}

	public static class Chartboost
	{
		static bool _interstitial, _video;
		public static event Action<bool> didInitialize;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;
		public static event Action<CBLocation> didDismissRewardedVideo;

		public static void cacheInterstitial(CBLocation location) { _interstitial = true; }
		public static bool hasInterstitial(CBLocation location) { return _interstitial && AdPacing.Ready("chartboost interstitial"); }
		public static void showInterstitial(CBLocation location) { Debug.Log("[chartboost] interstitial shown"); _interstitial = false; AdPacing.Shown("chartboost interstitial"); }
		public static void cacheRewardedVideo(CBLocation location) { _video = true; }
		public static bool hasRewardedVideo(CBLocation location) { return _video && AdPacing.Ready("chartboost video"); }
		public static void showRewardedVideo(CBLocation location)
		{
			Debug.Log("[chartboost] video shown");
			_video = false;
			AdPacing.Shown("chartboost video");
			if (didCompleteRewardedVideo != null) didCompleteRewardedVideo(location, 0);
			if (didDismissRewardedVideo != null) didDismissRewardedVideo(location);
		}
	}
}

public static class AdColony
{
	static bool _configured;
	public static event Action<bool> OnVideoFinished;
	public static void Configure(string appVersion, string appId, params string[] zoneIds) { _configured = true; }
	public static bool IsVideoAvailable(string zoneId) { return _configured && AdPacing.Ready("adcolony"); }
	public static bool ShowVideoAd(string zoneId)
	{
		Debug.Log("[adcolony] video shown " + zoneId);
		AdPacing.Shown("adcolony");
		if (OnVideoFinished != null) OnVideoFinished(true);
		return true;
	}
}

public static class AppLovin
{
	static string _listener;
	static bool _interstitial, _rewarded;
	public static void InitializeSdk() { }
	public static void SetUnityAdListener(string gameObjectName) { _listener = gameObjectName; }
	public static void PreloadInterstitial() { _interstitial = true; }
	public static void LoadRewardedInterstitial() { _rewarded = true; }
	public static bool HasPreloadedInterstitial() { return _interstitial && AdPacing.Ready("applovin interstitial"); }
	public static bool IsIncentInterstitialReady() { return _rewarded && AdPacing.Ready("applovin rewarded"); }

	static void Send(string evnt)
	{
		var listener = GameObject.Find(_listener);
		if (listener != null) listener.SendMessage("onAppLovinEventReceived", evnt);
	}

	public static void ShowInterstitial()
	{
		Debug.Log("[applovin] interstitial shown");
		_interstitial = false;
		AdPacing.Shown("applovin interstitial");
		Send("HIDDENINTER");
	}

	public static void ShowRewardedInterstitial()
	{
		Debug.Log("[applovin] rewarded shown");
		_rewarded = false;
		AdPacing.Shown("applovin rewarded");
		Send("REWARDAPPROVED");
		Send("HIDDENREWARDED");
	}
}

public class AdFinishedEventArgs { public bool IsCompletedView { get; set; } }

public static class Vungle
{
	static bool _initialized;
	public static event Action<AdFinishedEventArgs> onAdFinishedEvent;
	public static void init(string androidAppId, string iosAppId, string windowsAppId) { _initialized = true; }
	public static bool isAdvertAvailable() { return _initialized && AdPacing.Ready("vungle"); }
	public static void playAdWithOptions(Dictionary<string, object> options)
	{
		Debug.Log("[vungle] ad shown");
		AdPacing.Shown("vungle");
		if (onAdFinishedEvent != null) onAdFinishedEvent(new AdFinishedEventArgs { IsCompletedView = true });
	}
	public static void clearCache() { }
}
