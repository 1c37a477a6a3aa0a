/*
 * A logger that writes each message to the Unity console.
 */
using UnityEngine;

namespace FENBENOR
{
	public class ConsoleLogger : ILogger
	{
		public void Log(string message)
		{
			Debug.Log(message);
		}
	}
}
