namespace Jalvevan.Util
{
	public static class Url
	{
		/// <summary>
		/// Splits "host:port" and returns null unless there are exactly two parts and the port
		/// parses as an int.
		/// </summary>
		public static Pair<string, int> getUrlPort(string input)
		{
			string[] input2 = input.Split(new char[] { ':' });
			int num = -1;

			if (input2 == null || input2.Length != 2 || !int.TryParse(input2[1], out num))
			{
				return null;
			}

			return new Pair<string, int>(input2[0], num);
		}
	}
}
