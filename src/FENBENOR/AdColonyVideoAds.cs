/*
 * Plays rewarded video through AdColony for a single zone. The constructor configures the SDK with
 * the app version, the app id and that zone, and subscribes to video-finished. ShowAd stores the
 * callback, and the finish event calls it once with 1 if the ad was shown, otherwise 0.
 */
using System;

namespace FENBENOR
{
	public class AdColonyVideoAds : IVideoAdProvider
	{
		private string _appId;
		private string _zoneId;
		Action<float> _onComplete;

		/// <summary>
		/// Uses "1.0" as the app version.
		/// </summary>
		public AdColonyVideoAds(string appId, string zoneId) : this("1.0", appId, zoneId)
		{
		}

		public AdColonyVideoAds(string appVersion, string appId, string zoneId)
		{
			_appId = appId;
			_zoneId = zoneId;
			AdColony.Configure(appVersion, _appId, new string[] { _zoneId });
			AdColony.OnVideoFinished += OnVideoFinished;
		}

		/// <summary>
		/// Passes a store-tagged string in the app version slot.
		/// </summary>
		public static IVideoAdProvider ForAmazon(string appId, string zoneId)
		{
			return new AdColonyVideoAds("version:1.1,store:amazon", appId, zoneId);
		}

		public bool HasAd()
		{
			return AdColony.IsVideoAvailable(_zoneId);
		}

		public void ShowAd(Action<float> onComplete)
		{
			_onComplete = onComplete;
			AdColony.ShowVideoAd(_zoneId);
		}

		void OnVideoFinished(bool adWasShown)
		{
			float progress = adWasShown ? 1 : 0;

			if (_onComplete != null)
			{
				_onComplete(progress);
				_onComplete = null;
			}
		}
	}
}
