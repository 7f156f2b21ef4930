using System;
using SQLite;

namespace Jalvevan.Store.DataModel
{
	/// <summary>
	/// One finished test as kept in the results table. Latency is in microseconds, Download and
	/// Upload in bytes per second, as the suite reports them; the display units are derived.
	/// </summary>
	public class JalvevanResult
	{
		[PrimaryKey, AutoIncrement]
		public int Id { get; set; }
		public string Guid { get; set; }
		public DateTime StartedDate { get; set; }
		public long Latency { get; set; }
		public long Download { get; set; }
		public long Upload { get; set; }
		public float DownloadMB { get; set; }
		public float UploadMB { get; set; }
		public float JitterMS { get; set; }
		/// <summary>
		/// 100 where no packet-loss figure was measured.
		/// </summary>
		public float PacketlossPercentage { get; set; }
		public string ServerName { get; set; }
		public string Sponsor { get; set; }
		public string ClientName { get; set; }
		public NetworkConnectionType.ConnectionType connectionType { get; set; }
		public double Latitude { get; set; }
		public double Longitude { get; set; }
		public string PreDeviceIp { get; set; }
		public string PublicIp { get; set; }

		// Read-only properties are not columns.
		public float LatencyMS { get { return Latency / 1000f; } }
		public float DownloadMbps { get { return 8f * Download / 1000000f; } }
		public float UploadMbps { get { return 8f * Upload / 1000000f; } }
	}
}
