/*
 * A video provider that never has an ad and never calls the completion callback.
 */
using System;

namespace FENBENOR
{
	public class EmptyVideoAds : IVideoAdProvider
	{
		public bool HasAd()
		{
			return false;
		}

		public void ShowAd(Action<float> onComplete)
		{
		}
	}
}
