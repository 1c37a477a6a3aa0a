/*
 * Plays Chartboost rewarded video at the default location. It caches once initialization succeeds
 * and again on every HasAd. The stored callback is called once: with 1 when the video completes,
 * or 0 when it is dismissed. Whichever event arrives first clears the callback, so the other event
 * reports nothing.
 */
using System;
using ChartboostSDK;

namespace FENBENOR
{
	public class ChartboostVideoAds : IVideoAdProvider
	{
		private Action<float> _onComplete;

		CBLocation _cbLocation = CBLocation.Default;

		public ChartboostVideoAds()
		{
			Chartboost.didInitialize += Initialized;
			Chartboost.didCompleteRewardedVideo += VideoWatched;
			Chartboost.didDismissRewardedVideo += VideoDismissed;
		}

		private void Initialized(bool done)
		{
			if (done)
			{
				Chartboost.cacheRewardedVideo(_cbLocation);
			}
		}

		public bool HasAd()
		{
			Chartboost.cacheRewardedVideo(_cbLocation);
			return Chartboost.hasRewardedVideo(_cbLocation);
		}

		public void ShowAd(Action<float> onComplete)
		{
			_onComplete = onComplete;
			Chartboost.showRewardedVideo(_cbLocation);
		}

		private void VideoWatched(CBLocation location, int reward)
		{
			if (_onComplete != null)
			{
				_onComplete(1);
				_onComplete = null;
			}
		}

		private void VideoDismissed(CBLocation obj)
		{
			if (_onComplete != null)
			{
				_onComplete(0);
				_onComplete = null;
			}
		}
	}
}
