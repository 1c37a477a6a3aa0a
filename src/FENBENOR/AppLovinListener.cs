/*
 * Turns AppLovin SDK event strings, received on a Unity GameObject, into C# events. Reward
 * approval is tracked from the approved or closed-early events until the rewarded-hidden event.
 * That event raises OnRewardStopped with the tracked flag and then resets it.
 */
namespace FENBENOR
{
	using System;
	using UnityEngine;

	public class AppLovinListener : MonoBehaviour
	{
		bool _rewardApproved = false;

		public event Action OnInterstitialHidden;
		public event Action<bool> OnRewardStopped;

		/// <summary>
		/// Events are matched by exact string; any other string is ignored.
		/// </summary>
		private void onAppLovinEventReceived(string evnt)
		{
			if (evnt == "HIDDENINTER")
			{
				Debug.Log("applovin ### interstitial hidden");
				OnInterstitialHidden();
			}
			else if (evnt == "LOADEDINTER")
			{
				Debug.Log("applovin ### interstitial loaded");
			}
			else if (evnt == "REWARDAPPROVED")
			{
				Debug.Log("applovin ### reward approved");
				_rewardApproved = true;
			}
			else if (evnt == "USERCLOSEDEARLY")
			{
				Debug.Log("applovin ### user closed early");
				_rewardApproved = false;
			}
			else if (evnt == "HIDDENREWARDED")
			{
				Debug.Log("applovin ### reward hidden");
				OnRewardStopped(_rewardApproved);
				_rewardApproved = false;
			}
		}
	}
}
