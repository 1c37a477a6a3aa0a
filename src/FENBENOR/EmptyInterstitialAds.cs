/*
 * An interstitial provider that never has an ad; showing one only writes a debug log line.
 */
using UnityEngine;

namespace FENBENOR
{
	public class EmptyInterstitialAds : IInterstitialAdProvider
	{
		public bool HasAd()
		{
			return false;
		}

		public void ShowAd()
		{
			Debug.Log("empty interstitials show");
		}
	}
}
