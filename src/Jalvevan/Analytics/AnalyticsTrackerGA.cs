using System;
using System.Collections.Generic;
using UnityEngine;

namespace Jalvevan.Analytics
{
	/// <summary>
	/// Sends each call to GoogleAnalyticsV4. An event's label is every attribute set so far and the
	/// event's own values as escaped key=value pairs joined by '&'; a value overrides an attribute
	/// of the same key.
	/// </summary>
	public class AnalyticsTrackerGA : MonoBehaviour, AnalyticsTracker
	{
		private const string CATEGORY = "app";

		private GoogleAnalyticsV4 analytics;

		private Dictionary<string, string> attributes = new Dictionary<string, string>();

		public void SetAnalytics(GoogleAnalyticsV4 analytics)
		{
			this.analytics = analytics;
		}

		public void addAttribute(string name, string value)
		{
			lock (attributes)
			{
				attributes[name] = value;
			}
		}

		public void addEvent(string name)
		{
			addEvent(name, null);
		}

		public void addEvent(string name, Dictionary<string, string> values)
		{
			Dictionary<string, string> all;
			lock (attributes)
			{
				all = new Dictionary<string, string>(attributes);
			}
			if (null != values)
			{
				foreach (KeyValuePair<string, string> pair in values)
				{
					all[pair.Key] = pair.Value;
				}
			}
			List<string> label = new List<string>();
			foreach (KeyValuePair<string, string> pair in all)
			{
				label.Add(Uri.EscapeDataString(pair.Key) + "=" + Uri.EscapeDataString(pair.Value ?? string.Empty));
			}
			analytics.LogEvent(CATEGORY, name, string.Join("&", label), 0);
		}

		public void addTiming(string category, string name, long ms)
		{
			analytics.LogTiming(category, ms, name, string.Empty);
		}

		public void logMessage(string message)
		{
			analytics.LogException(message, false);
		}
	}
}
