/*
 * Sends events to Unity Analytics, setting the user id once at construction. Log sends the event
 * name and its parameters as a custom event; LogTransaction records a purchase.
 */
using UnityEngine.Analytics;

namespace FENBENOR
{
	public class UnityAnalytics : IAnalytics
	{
		public UnityAnalytics(string userId)
		{
			Analytics.SetUserId(userId);
		}

		public void Log(AnalyticsEvent analyticsEvent)
		{
			Analytics.CustomEvent(analyticsEvent.Name, analyticsEvent.AsDict());
		}

		public void LogTransaction(string productId, decimal amount, string currency)
		{
			Analytics.Transaction(productId,amount, currency);
		}

	}
}
