/*
 * Replaces the text of every TextMeshPro and TextMeshProUGUI under a root with its localized form,
 * using the trimmed text as the lookup key. Inactive children are included. Objects tagged
 * NotLocalized are skipped, and text with no translation is left as it is and logged. When a
 * translation applies and FontManager has a font, that font is applied as well.
 */
using UnityEngine;

namespace Assets.Jalvevan.Util
{
	public static class TranslationUtil
	{
		public static void updateLocalization (GameObject root)
		{
			// Passing true includes inactive children, so hidden panels are translated before they
			// are shown.
			TMPro.TextMeshPro[] textMeshPros = root.GetComponentsInChildren<TMPro.TextMeshPro> (true);

			for (int j = 0; j < textMeshPros.Length; j++)
			{
				TMPro.TextMeshPro textMeshPro = textMeshPros [j];

				if ("NotLocalized".Equals(textMeshPro.gameObject.tag))
				{
					continue;
				}

				// The whole text is replaced by its translation, so a second call looks up the
				// already translated text as its key.
				string text = textMeshPro.text.Trim ();
				string translation = LocalizationText.GetText (text);

				if (translation != null)
				{
					textMeshPro.text = translation;

					if (FontManager.Font () != null)
					{
						textMeshPro.font = FontManager.Font ();
					}
				}
				else
				{
					Debug.Log ("Did not find translation for string \"" + text + "\"");
				}
			}

			// Update the UGUI text here
			TMPro.TextMeshProUGUI[] textUGUI = root.GetComponentsInChildren<TMPro.TextMeshProUGUI>(true);

			for (int j = 0; j < textUGUI.Length; j++)
			{
				TMPro.TextMeshProUGUI textMeshPro = textUGUI[j];

				if ("NotLocalized".Equals(textMeshPro.gameObject.tag))
				{
					continue;
				}

				string text = textMeshPro.text.Trim();
				string translation = LocalizationText.GetText(text);

				if (translation != null)
				{
					textMeshPro.text = translation;

					if (FontManager.Font() != null)
					{
						textMeshPro.font = FontManager.Font();
					}
				}
				else
				{
					Debug.Log("Did not find translation for string \"" + text + "\"");
				}
			}
		}
	}
}
