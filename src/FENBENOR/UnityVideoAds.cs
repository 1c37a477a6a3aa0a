/*
 * Plays rewarded video through Unity Ads using the "rewardedVideo" placement. The constructor
 * initializes Unity Ads if it is supported and not yet initialized. It also builds one ShowOptions
 * whose result callback is reused for every show.
 */
using System;
using UnityEngine.Advertisements;

namespace FENBENOR
{
	public class UnityVideoAds : IVideoAdProvider
	{
		private ShowOptions _options;
		private Action<float> _onComplete;

		public UnityVideoAds(string gameId, bool testMode)
		{
			_options = new ShowOptions();
			_options.resultCallback = VideoWatched;

			if (Advertisement.isSupported && !Advertisement.isInitialized)
			{
				Advertisement.Initialize(gameId, testMode);
			}
		}

		public bool HasAd()
		{
			return Advertisement.IsReady("rewardedVideo");
		}

		public void ShowAd(Action<float> onComplete)
		{
			_onComplete = onComplete;
			Advertisement.Show("rewardedVideo", _options);
		}

		/// <summary>
		/// Only ShowResult.Finished counts as watched and reports 1; Skipped or Failed report 0.
		/// </summary>
		private void VideoWatched(ShowResult result)
		{
			if (_onComplete != null)
			{
				float progress = result == ShowResult.Finished ? 1 : 0;
				_onComplete(progress);
				_onComplete = null;
			}
		}
	}
}
