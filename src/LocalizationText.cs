using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// Strings of the current language, read from Resources/Localization/LANGUAGE (a JSON object of
/// key to text). A language without a file has no strings.
/// </summary>
public static class LocalizationText
{
	private static Dictionary<string, string> strings = new Dictionary<string, string>();

	public static string Language { get; private set; }

	public static void SetLanguage(string language)
	{
		Language = language.Trim();
		TextAsset file = Resources.Load<TextAsset>("Localization/" + Language);
		strings = null == file ? new Dictionary<string, string>() : JsonSerializer.Deserialize<Dictionary<string, string>>(file.text);
	}

	public static string GetText(string key)
	{
		string text;
		return strings.TryGetValue(key, out text) ? text : null;
	}

	public static string GetTextOrKey(string key)
	{
		return GetText(key) ?? key;
	}
}
