/*
 * Provides Chartboost interstitials at the default location. Caching starts once the SDK reports
 * successful initialization. Every HasAd call asks for caching again before it checks.
 */
namespace FENBENOR
{
	using ChartboostSDK;

	public class ChartboostInterstitialAds : IInterstitialAdProvider
	{
		CBLocation _cbLocation = CBLocation.Default;

		public ChartboostInterstitialAds()
		{
			Chartboost.didInitialize += Initialized;
		}

		private void Initialized(bool done)
		{
			if (done)
			{
				Chartboost.cacheInterstitial(_cbLocation);
			}
		}

		public bool HasAd()
		{
			Chartboost.cacheInterstitial(_cbLocation);
			return Chartboost.hasInterstitial(_cbLocation);
		}

		public void ShowAd()
		{
			Chartboost.showInterstitial(_cbLocation);
		}
	}
}
