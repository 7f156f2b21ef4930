using UnityEngine;

using Prime31;
using Prime31.ZestKit;

/// <summary>
/// Extensions to create Zestkit.Tween objects 
/// </summary>
public static class RendererExtension
{
	/// <summary>
	/// Fade Out (alpha: current to 0)
	/// </summary>
	public static ITween<float> FadeOut(this SpriteRenderer renderer, float duration){
		// Starts from the renderer's alpha at call time, not when the tween starts, so a delayed
		// tween can jump.
		return renderer.Fade(renderer.color.a, 0, duration);
	}

	/// <summary>
	/// Fade In (alpha: current to 1)
	/// </summary>
	public static ITween<float> FadeIn(this SpriteRenderer renderer, float duration){
		return renderer.Fade(renderer.color.a, 1, duration);
	}

	/// <summary>
	/// Fade in (alpha: current to 0.5)
	/// </summary>
	public static ITween<float> FadeInHalf(this SpriteRenderer renderer, float duration){
		return renderer.Fade(renderer.color.a, .5f, duration);
	}

	/// <summary>
	/// Create a Fade action on the sprite's alpha
	/// </summary>
	public static ITween<float> Fade(this SpriteRenderer renderer, float from, float to, float duration)
	{				
		// The start value is passed both to the constructor and to setFrom.
		ITween<float> tween = new FloatTween(new SpriteRendererAlphaTarget(renderer), from, to, duration).setFrom(from);
		return tween;
	}
}
