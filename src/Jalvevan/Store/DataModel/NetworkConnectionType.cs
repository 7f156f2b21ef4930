/*
 * Lists connection kinds; AsString returns the member's name, for example "Wifi".
 */
namespace Jalvevan.Store.DataModel
{
	public static class NetworkConnectionType
	{
		public enum ConnectionType
		{
			Unknown,
			Ethernet,
			Wifi,
			Cell,
			Gprs,
			Edge,
			Umts,
			Cdma,
			Hsdpa,
			Lte,
			Hsupa
		}

		public static string AsString(ConnectionType type)
		{
			return type.ToString();
		}
	}
}
