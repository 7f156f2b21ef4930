using System;
using System.Text;

namespace Jalvevan.ResultHash
{
	/// <summary>
	/// The upload's transfer encoding: each byte XOR the UTF-8 seed (repeated), then Base64.
	/// </summary>
	public class Obfuscator
	{
		public string encode(string seed, byte[] bytes)
		{
			byte[] key = Encoding.UTF8.GetBytes(seed);
			byte[] mixed = new byte[bytes.Length];
			for (int i = 0; i < bytes.Length; i++)
			{
				mixed[i] = (byte)(bytes[i] ^ key[i % key.Length]);
			}
			return Convert.ToBase64String(mixed);
		}
	}
}
