using UnityEngine;
using Assets.Jalvevan.Util;

/// <summary>
/// Base of the pages: Localize translates every text under the page.
/// </summary>
public abstract class BasePage : MonoBehaviour
{
	protected void Localize()
	{
		TranslationUtil.updateLocalization(gameObject);
	}
}
