/*
 * A test IAds that always reports ads as ready. Interstitials do nothing. A rewarded video reports
 * progress 1 one second later, through a coroutine on the shared Coroutines host.
 */
using System;
using System.Collections;
using UnityEngine;

namespace FENBENOR
{
	public class MockAds : IAds
	{
		private Coroutines _coroutines;

		public MockAds(Coroutines coroutines)
		{
			_coroutines = coroutines;
		}

		public bool HasInterstitial()
		{
			return true;
		}

		public bool HasRewardedVideo()
		{
			return true;
		}

		public void ShowInterstitial()
		{
		}


		public void ShowRewardedVideo(Action<float> onWatched)
		{
			_coroutines.StartCoroutine(WaitThenNotify(onWatched));
		}

		IEnumerator WaitThenNotify(Action<float> onWatched)
		{
			yield return new WaitForSeconds(1);
			onWatched(1);
		}
	}
}
