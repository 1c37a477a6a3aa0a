/*
 * An analytics sink that drops every event.
 */
namespace FENBENOR
{
	public class EmptyAnalytics : IAnalytics
	{
		public void Log(AnalyticsEvent analyticsEvent)
		{
		}
	}
}
