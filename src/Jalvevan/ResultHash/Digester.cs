using System;
using System.Security.Cryptography;
using System.Text;

namespace Jalvevan.ResultHash
{
	/// <summary>
	/// Lowercase hex SHA-256 of the UTF-8 salted text.
	/// </summary>
	public class Digester
	{
		private Salter salter;

		public Digester(Salter salter)
		{
			this.salter = salter;
		}

		public string Hash(string text)
		{
			return Convert.ToHexStringLower(SHA256.HashData(Encoding.UTF8.GetBytes(salter.Salt(text))));
		}
	}
}
