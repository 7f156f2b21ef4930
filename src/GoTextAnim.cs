using Prime31.MessageKit;
using Prime31.ZestKit;
using Jalvevan;
using TMPro;
using UnityEngine;

/// <summary>
/// Slides the start text's parent left and fades the text out when connecting begins (message 2).
/// </summary>
public class GoTextAnim : MonoBehaviour
{
	public float AnimationDuration = 0.3f;
	public float TextMoveByAmount = 2f;

	private void OnEnable()
	{
		MessageKit.addObserver(AnimEvent.ANIM_GO_END, animDisappearance);
	}

	private void animDisappearance()
	{
		TextMeshPro component = base.gameObject.GetComponent<TextMeshPro>();
		TweenParty tweenParty = new TweenParty(AnimationDuration);
		ITween<float> tween = component.FadeOut(AnimationDuration);
		// This moves the parent to a fixed local position, not by an offset from where it is.
		ITween<Vector3> tween2 = base.transform.parent.ZKlocalPositionTo(new Vector3(-1f * TextMoveByAmount, 0f, 0f), AnimationDuration);
		tweenParty.addTween(tween);
		tweenParty.addTween(tween2);
		tweenParty.start();
	}

	private void OnDisable()
	{
		MessageKit.removeObserver(AnimEvent.ANIM_GO_END, animDisappearance);
	}
}
