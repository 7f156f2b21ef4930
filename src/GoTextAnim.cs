/*
 * On ANIM_GO_END this fades the Go label out while sliding its parent to a local x of
 * -TextMoveByAmount, both over AnimationDuration.
 */
using Prime31.MessageKit;
using Prime31.ZestKit;
using Jalvevan;
using TMPro;
using UnityEngine;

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
		TextMeshPro text = base.gameObject.GetComponent<TextMeshPro>();
		TweenParty tweenParty = new TweenParty(AnimationDuration);
		ITween<float> fadeTween = text.FadeOut(AnimationDuration);
		// The target is an absolute local position, (-2, 0, 0) with the defaults, not an offset
		// from where the parent currently is.
		ITween<Vector3> moveTween = base.transform.parent.ZKlocalPositionTo(new Vector3(-1f * TextMoveByAmount, 0f, 0f), AnimationDuration);
		tweenParty.addTween(fadeTween);
		tweenParty.addTween(moveTween);
		tweenParty.start();
	}

	private void OnDisable()
	{
		MessageKit.removeObserver(AnimEvent.ANIM_GO_END, animDisappearance);
	}
}
