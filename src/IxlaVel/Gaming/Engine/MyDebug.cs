/*
 * Log lines of the engine; errors carry a prefix.
 */
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
	public static class MyDebug
	{
		public static void Log(string message)
		{
			Debug.Log(message);
		}

		public static void LogError(string message)
		{
			Debug.Log("[error] " + message);
		}
	}
}
