/*
 * The calls an analytics back end takes: attributes, events with optional values, timings in
 * milliseconds, messages.
 */
using System.Collections.Generic;

namespace Jalvevan.Analytics
{
	public interface AnalyticsTracker
	{
		void addAttribute(string name, string value);

		void addEvent(string name);

		void addEvent(string name, Dictionary<string, string> values);

		void addTiming(string category, string name, long ms);

		void logMessage(string message);
	}
}
