/*
 * Plays rewarded video through Vungle, initialized with Android and iOS app ids. Every show uses
 * the same options dictionary. Each finished ad reports 1 for a completed view and 0 otherwise.
 */
namespace FENBENOR
{
	using System;
	using System.Collections.Generic;

	public class VungleVideoAds : IVideoAdProvider
	{
		private Action<float> _onComplete;
		private Dictionary<string, object> options = new Dictionary<string, object>();

		public VungleVideoAds(string androidAppId, string iosAppId)
		{
			Vungle.init(androidAppId, iosAppId, string.Empty);
			Vungle.onAdFinishedEvent += OnAdFinished;

			options["orientation"] = false;
			options["large"] = true;
		}

		public bool HasAd()
		{
			return Vungle.isAdvertAvailable();
		}

		public void ShowAd(Action<float> onComplete)
		{
			_onComplete = onComplete;
			Vungle.playAdWithOptions(options);
		}

		private void OnAdFinished(AdFinishedEventArgs args)
		{
			if (_onComplete != null)
			{
				float progress = args.IsCompletedView ? 1 : 0;
				_onComplete(progress);
				_onComplete = null;
			}

			// Vungle's cache is cleared after every finished ad, whether or not a callback was
			// waiting.
			Vungle.clearCache();
		}
	}
}
