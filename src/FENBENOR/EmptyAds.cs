/*
 * An IAds that never has ads. Its Show calls do nothing and never invoke the watched callback.
 */
using System;

namespace FENBENOR
{
	public class EmptyAds : IAds
	{
		public bool HasInterstitial()
		{
			return false;
		}

		public void ShowInterstitial()
		{
		}

		public bool HasRewardedVideo()
		{
			return false;
		}

		public void ShowRewardedVideo(Action<float> onWatched)
		{
		}
	}
}
