/*
 * Wraps the AppLovin SDK as both an interstitial provider and a rewarded video provider. The
 * constructor subscribes to the listener's events, starts the SDK, points its callbacks at the
 * listener's GameObject by name, and preloads one ad of each kind. After an interstitial hides or
 * a rewarded ad stops, the next ad of that kind is loaded.
 */
using System;

namespace FENBENOR
{
	using UnityEngine;

	public class AppLovinInterstitialAndVideoAds :IInterstitialAdProvider, IVideoAdProvider
	{
		private Action<float> _onVideoComplete;

		public AppLovinInterstitialAndVideoAds(string sdkKey, AppLovinListener listener)
		{
			listener.OnInterstitialHidden += OnInterstitialHidden;
			listener.OnRewardStopped += OnRewardStopped;

			AppLovin.InitializeSdk();
			AppLovin.SetUnityAdListener(listener.gameObject.name);
			AppLovin.PreloadInterstitial();
			AppLovin.LoadRewardedInterstitial();
		}

		bool IInterstitialAdProvider.HasAd()
		{
			return AppLovin.HasPreloadedInterstitial();
		}

		void IInterstitialAdProvider.ShowAd()
		{
			AppLovin.ShowInterstitial();
		}

		bool IVideoAdProvider.HasAd()
		{
			return AppLovin.IsIncentInterstitialReady();
		}

		void IVideoAdProvider.ShowAd(Action<float> onComplete)
		{
			_onVideoComplete= onComplete;
			AppLovin.ShowRewardedInterstitial();
		}

		/// <summary>
		/// Reports 1 when the reward was approved and 0 otherwise.
		/// </summary>
		private void OnRewardStopped(bool approved)
		{
			NotifyRewardedWatchProgress(approved ? 1 : 0);
			AppLovin.LoadRewardedInterstitial();
		}

		/// <summary>
		/// The stored callback fires at most once per ShowAd. It is then cleared, so a later stop
		/// event with no new ShowAd reports nothing.
		/// </summary>
		void NotifyRewardedWatchProgress(float progress)
		{
			if (_onVideoComplete != null)
			{
				_onVideoComplete.Invoke(progress);
				_onVideoComplete = null;
			}
		}

		private void OnInterstitialHidden()
		{
			AppLovin.PreloadInterstitial();
		}
	}
}
