using Prime31;
using Prime31.ZestKit;
using Assets.Jalvevan.UI.Animation;
using UnityEngine;

/// <summary>
/// Shared fade-in and fade-out for navigation buttons, using the box collider's enabled state as
/// the visible flag.
/// </summary>
public abstract class ButtonBase : MonoBehaviour {

	public float Duration = 0.2f;

	private ITween<float> fadeTween;

	void OnEnable()
	{
		NavigationManager.AddTransitionCallback(onTransition);
	}

	protected virtual void onTransition(string prev, string next, object context)
	{
	}

	protected void disable()
	{
		disable(this.Duration);
	}

	protected void disable(float duration)
	{
		// Skips if already hidden or while a fade-in tracked in fadeTween is still running.
		if (!isEnabled() || (fadeTween != null && fadeTween.isRunning()))
		{
			return;
		}
		// disable the box collider so it doesn't get clicked 
		gameObject.GetComponent<BoxCollider>().enabled = false;

		var r = gameObject.GetComponent<SpriteRenderer>();
		if (r != null)
		{
			r.FadeOut(duration).start();
		}
	}

	protected void enable()
	{
		if (isEnabled() || (fadeTween != null && fadeTween.isRunning()))
		{
			return;
		}
		var r = gameObject.GetComponent<SpriteRenderer>();
		if (r != null)
		{
			this.fadeTween = gameObject.GetComponent<SpriteRenderer>().FadeIn(Duration);
			// The collider comes back only after the fade-in ends, so a half-faded button cannot
			// be clicked.
			this.fadeTween.setCompletionHandler(tw =>
			{
				// renable the box collider now that we're showing the button again
				gameObject.GetComponent<BoxCollider>().enabled = true;
			});
			this.fadeTween.start();
		}
		else
		{
			// renable the box collider now that we're showing the button again
			gameObject.GetComponent<BoxCollider>().enabled = true;
		}

		
	}

	protected bool isEnabled()
	{
		return gameObject.GetComponent<BoxCollider>().enabled;
	}

	void OnDisable()
	{
		NavigationManager.RemoveTransitionCallback(this.onTransition);
	}
}
