using System;

/// <summary>
/// String Extension Methods
/// </summary>
public static class StringExtension
{
	/// <summary>
	/// Shorten a String to A Max Length and Append " ..."
	/// </summary>
	public static string ToLength(this string str, int max){
		// The result can be up to four characters longer than max because " ..." is appended after
		// cutting.
		if (str.Length <= max) { return str; }
		// Throws on a negative max; a max of 0 gives just " ...".
		return str.Substring(0, max) + " ...";
	}
}
