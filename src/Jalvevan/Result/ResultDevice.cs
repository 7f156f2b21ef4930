namespace Jalvevan.Result
{
	/// <summary>
	/// The device a result was measured on, as sent with the result.
	/// </summary>
	public class ResultDevice
	{
		public string systemFamily;
		public string version;
		public string architecture;
		public string manufacturer;
		public string model;
		public string id;
	}
}
