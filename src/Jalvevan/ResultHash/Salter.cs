namespace Jalvevan.ResultHash
{
	/// <summary>
	/// Prefixes a text with the salt made of the app version and the device id.
	/// </summary>
	public class Salter
	{
		private string salt;

		public Salter(string appVersion, string deviceId)
		{
			salt = appVersion + deviceId;
		}

		public string Salt(string text)
		{
			return salt + text;
		}
	}
}
