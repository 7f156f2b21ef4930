namespace Jalvevan.Analytics
{
	/// <summary>
	/// Holds the tracker GlobalConfiguration sets up; null until then.
	/// </summary>
	public static class AnalyticsFactory
	{
		public static AnalyticsTracker Tracker { get; set; }
	}
}
