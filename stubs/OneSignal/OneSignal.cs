/*
 * Stand-in for the OneSignal push service: the StartInit(...).HandleNotificationOpened(...).EndInit()
 * chain, which only logs; no notification ever arrives here.
 */
using UnityEngine;

public class OSNotificationOpenedResult { }

public static class OneSignal
{
	public delegate void NotificationOpened(OSNotificationOpenedResult result);

	public class UnityBuilder
	{
		internal string AppId;
		public UnityBuilder HandleNotificationOpened(NotificationOpened handler) { return this; }
		public void EndInit() { Debug.Log("[onesignal] push registered for " + AppId); }
	}

	public static UnityBuilder StartInit(string appId, string googleProjectNumber) { return new UnityBuilder { AppId = appId }; }
}
