/*
 * Stands in for both ad kinds when there is nothing to show: each HasAd reports false, and each
 * ShowAd does nothing and never calls a callback.
 */
using System;

namespace FENBENOR
{
	class EmptyAdProvider : IInterstitialAdProvider, IVideoAdProvider
	{
		bool IVideoAdProvider.HasAd()
		{
			return false;
		}

		bool IInterstitialAdProvider.HasAd()
		{
			return false;
		}

		void IInterstitialAdProvider.ShowAd()
		{
		}

		void IVideoAdProvider.ShowAd(Action<float> onComplete)
		{
		}
	}
}
