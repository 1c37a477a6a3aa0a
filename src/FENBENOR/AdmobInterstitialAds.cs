/*
 * Shows Google Mobile Ads interstitials for one ad unit. An InterstitialAd is loaded at
 * construction. When a shown ad closes, that instance is destroyed and a new one is loaded with
 * the same request, so HasAd is false until the new ad loads.
 */
using System;
using GoogleMobileAds.Api;

namespace FENBENOR
{
	public class AdmobInterstitialAds : IInterstitialAdProvider
	{
		private string _adUnitId;
		private AdRequest _request;
		private InterstitialAd _currentInterstitial;

		public AdmobInterstitialAds(string adUnitId)
		{
			var builder = new AdRequest.Builder();
			_request = builder.Build();

			_adUnitId = adUnitId;
			_currentInterstitial = new InterstitialAd(_adUnitId);
			_currentInterstitial.LoadAd(_request);
		}

		public bool HasAd()
		{
			return _currentInterstitial.IsLoaded();
		}

		public void ShowAd()
		{
			// The close handler is attached only to this instance; the replacement created after
			// closing starts with no handlers.
			_currentInterstitial.OnAdClosed += OnAdClosed;
			_currentInterstitial.Show();
		}

		private void OnAdClosed(object sender, EventArgs e)
		{
			LoadNewInterstitial();
		}

		private void LoadNewInterstitial()
		{
			_currentInterstitial.Destroy();

			_currentInterstitial = new InterstitialAd(_adUnitId);
			_currentInterstitial.LoadAd(_request);
		}
	}
}
