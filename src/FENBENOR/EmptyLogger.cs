/*
 * A logger that discards every message.
 */
namespace FENBENOR
{
	public class EmptyLogger : ILogger
	{
		public void Log(string message)
		{
		}
	}
}
