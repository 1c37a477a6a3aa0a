/*
 * Uses a Google Mobile Ads interstitial unit as the rewarded video source. A closed ad is
 * destroyed and replaced by a freshly loaded one, so HasAd is false until the reload finishes.
 */
using System;
using GoogleMobileAds.Api;

namespace FENBENOR
{
	public class AdmobVideoAds : IVideoAdProvider
	{
		private string _adUnitId;
		private AdRequest _request;
		private InterstitialAd _currentInterstitial;
		private Action<float> _onComplete;
		private MainThreadDispatcher _mainThread;
		
		public AdmobVideoAds(string adUnitId, MainThreadDispatcher mainThread)
		{
			var builder = new AdRequest.Builder();
			_request = builder.Build();
			
			_adUnitId = adUnitId;
			_mainThread = mainThread;
			_currentInterstitial = new InterstitialAd(_adUnitId);
			_currentInterstitial.LoadAd(_request);
		}

		public bool HasAd()
		{
			return _currentInterstitial.IsLoaded();
		}

		public void ShowAd(Action<float> onComplete)
		{
			_onComplete = onComplete;
			_currentInterstitial.OnAdClosed += AdClosed;
			_currentInterstitial.Show();
		}

		/// <summary>
		/// Any close counts as fully watched and reports progress 1. The callback is queued on
		/// MainThreadDispatcher and runs during a later Update, not inside this event. The queued
		/// lambda reads and clears _onComplete when it runs.
		/// </summary>
		private void AdClosed(object sender, EventArgs e)
		{
			if (_onComplete != null)
			{
				_mainThread.Dispatch(() =>
				{
					_onComplete(1);
					_onComplete = null;
				});
			}
			
			LoadNewVideo();
		}


		private void LoadNewVideo()
		{
			_currentInterstitial.Destroy();

			_currentInterstitial = new InterstitialAd(_adUnitId);
			_currentInterstitial.LoadAd(_request);
		}

	}
}
