/*
 * Returns true at most once per 400 milliseconds. The timestamp is static, so every instance
 * shares the same window.
 */
using System;

namespace Jalvevan.Util
{
	public class WaitUntilDuration
	{
		private static long MIN_MILLISECONDS = 400;
		private static DateTime timeLast = DateTime.MinValue;

		public bool IsWaitDone ()
		{
			if ((DateTime.Now - timeLast).TotalMilliseconds < MIN_MILLISECONDS)
			{
				return false;
			}
			else
			{
				timeLast = DateTime.Now;
				return true;
			}
		}
	}
}
