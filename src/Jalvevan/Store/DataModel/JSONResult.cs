using SQLite;

namespace Jalvevan.Store.DataModel
{
	/// <summary>
	/// A result waiting for upload. The string parts hold JSON text and Download and Upload the
	/// bandwidth in bytes per second; a stage that did not finish is null.
	/// </summary>
	public class JSONResult
	{
		[PrimaryKey, AutoIncrement]
		public int Id { get; set; }
		public string Guid { get; set; }
		public string App { get; set; }
		public string Config { get; set; }
		public string Device { get; set; }
		public string User { get; set; }
		public string Start { get; set; }
		public string End { get; set; }
		public string PacketLoss { get; set; }
		public string Latency { get; set; }
		public long? Download { get; set; }
		public long? Upload { get; set; }
		public string Exceptions { get; set; }
		public int NumFailures { get; set; }
		public string AppVersion { get; set; }
		public string DeviceId { get; set; }
	}
}
