/*
 * Chooses, at random, one ad network that has an ad ready, for interstitials and for rewarded
 * videos. Each Has call picks a provider and remembers it, and the matching Show call uses that
 * remembered provider. A Has call must therefore come before each Show.
 */
using Assets.FENBENOR.Ads;
using System;
using System.Collections.Generic;

namespace FENBENOR
{
	public class Ads : IAds
	{
		private IPicker<IInterstitialAdProvider> _interstitialPicker;

		private IPicker<IVideoAdProvider> _videoPicker;
		private IInterstitialAdProvider _currentInterstitial;
		private IVideoAdProvider _currentVideo;

		public Ads(
			IEnumerable<IInterstitialAdProvider> interstitials,
			IEnumerable<IVideoAdProvider> videos
		)
		{
			_interstitialPicker =
				new RandomPicker<IInterstitialAdProvider>(interstitials, x => x.HasAd(), EMPTY_INTERSTITIALS);

			_videoPicker =
				new RandomPicker<IVideoAdProvider>(videos, x => x.HasAd(), EMPTY_VIDEOS);
		}

		/// <summary>
		/// These are the fallbacks handed to the pickers when no provider has an ad. Field
		/// initializers run before the constructor body, so both are already set when the pickers
		/// capture them.
		/// </summary>
		EmptyInterstitialAds EMPTY_INTERSTITIALS = new EmptyInterstitialAds();
		EmptyVideoAds EMPTY_VIDEOS = new EmptyVideoAds();

		public bool HasInterstitial()
		{
			// The picker runs again on every call, so two calls in a row may select different
			// networks.
			_currentInterstitial = _interstitialPicker.Pick();
			return _currentInterstitial.HasAd();
		}

		public void ShowInterstitial()
		{
			_currentInterstitial.ShowAd();
		}

		public bool HasRewardedVideo()
		{
			_currentVideo = _videoPicker.Pick();
			return _currentVideo.HasAd();
		}

		public void ShowRewardedVideo(Action<float> onWatched)
		{
			_currentVideo.ShowAd(onWatched);
		}
	}
}
