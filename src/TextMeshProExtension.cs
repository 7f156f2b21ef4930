using UnityEngine;

using Prime31;
using Prime31.ZestKit;

/// <summary>
/// Extensions to create Zestkit.Tween objects 
/// </summary>
public static class TextMeshProExtension
{
	/// <summary>
	/// Fade Out (alpha: current to .5)
	/// </summary>
	public static ITween<float> FadeOutHalf(this TMPro.TextMeshPro textMeshPro, float duration){
		// Target is 0.5 whatever the current alpha, so from a lower alpha this raises it.
		return textMeshPro.Fade(textMeshPro.alpha, .5f, duration);
	}

	/// <summary>
	/// Fade In (alpha: current to .5)
	/// </summary>
	public static ITween<float> FadeInHalf(this TMPro.TextMeshPro textMeshPro, float duration){
		// Same 0.5 target as FadeOutHalf; the two calls differ only in name.
		return textMeshPro.Fade(textMeshPro.alpha, .5f, duration);
	}


	/// <summary>
	/// Fade Out (alpha: current to 0)
	/// </summary>
	public static ITween<float> FadeOut(this TMPro.TextMeshPro textMeshPro, float duration){
		return textMeshPro.Fade(textMeshPro.alpha, 0, duration);
	}

	/// <summary>
	/// Fade In (alpha: current to 1)
	/// </summary>
	public static ITween<float> FadeIn(this TMPro.TextMeshPro textMeshPro, float duration){
		return textMeshPro.Fade(textMeshPro.alpha, 1, duration);
	}

	/// <summary>
	/// Create a Fade action on the text's alpha
	/// </summary>
	public static ITween<float> Fade(this TMPro.TextMeshPro textMeshPro, float from, float to, float duration)
	{				
		// The alpha is reached by property name, so renaming or removing "alpha" on TextMeshPro
		// breaks this only at run time.
		ITween<float> tween = new FloatTween(new PropertyTarget<float>(textMeshPro, "alpha"), from, to, duration).setFrom(from);
		return tween;
	}
}
