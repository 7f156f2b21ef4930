/*
 * An exception that carries a numeric code alongside its message, readable through Code.
 */
using System;

namespace Jalvevan.Util
{
	public class JalvevanEngineException : Exception
	{
		private int code;

		public JalvevanEngineException(int code, string message) : base(message)
		{
			this.code = code;
		}

		public int Code { get { return code; } }
	}
}
