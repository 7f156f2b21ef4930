/*
 * Splits "host:port" on the colon and returns null unless there are exactly two parts and the port
 * parses; IPv6 literals with many colons yield null.
 */
namespace Jalvevan.Util
{
	public static class Url
	{
		public static Pair<string, int> getUrlPort(string input)
		{
			string[] parts = input.Split(new char[] { ':' });
			int port = -1;

			if (parts == null || parts.Length != 2 || !int.TryParse(parts[1], out port))
			{
				return null;
			}

			return new Pair<string, int>(parts[0], port);
		}
	}
}
