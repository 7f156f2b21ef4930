/*
 * Picks and caches a TextMeshPro font asset for the current localization language.
 */
using TMPro;
using UnityEngine;

public class FontManager
{
	private static TMP_FontAsset font;

	/// <summary>
	/// The language is read only until a font is found; after that the cached asset is returned
	/// even if the language changes. Languages outside the switch leave font null, so the method
	/// returns null and checks again on every call.
	/// </summary>
	public static TMP_FontAsset Font()
	{

		if (null == font)
		{
			string lang = LocalizationText.Language;
			switch (lang)
			{
				case "ar":
					font = Resources.Load<TMP_FontAsset>("Fonts & Materials/NotoNaskhArabic-Regular SDF");
					break;
				case "ja":
					font = Resources.Load<TMP_FontAsset>("Fonts & Materials/NotoSansCJKjp-Medium SDF");
					break;
				case "ko":
					font = Resources.Load<TMP_FontAsset>("Fonts & Materials/NotoSansCJKkr-Medium SDF");
					break;
				case "pl":
					font = Resources.Load<TMP_FontAsset>("Fonts & Materials/NotoSans-Regular SDF - Polish");
					break;
				case "ru":
					font = Resources.Load<TMP_FontAsset>("Fonts & Materials/NotoSans-Regular SDF ru");
					break;
				case "th":
					font = Resources.Load<TMP_FontAsset>("Fonts & Materials/NotoSansThai-Regular SDF");
					break;
				case "zh-Hans":
					font = Resources.Load<TMP_FontAsset>("Fonts & Materials/NotoSansCJKsc-Medium SDF");
					break;
				case "zh-Hant":
					font = Resources.Load<TMP_FontAsset>("Fonts & Materials/NotoSansCJKtc-Medium SDF");
					break;
				default:
					break;
			}
		}

		return font;
	}

}
