/*
 * Shows the connecting label when ANIM_GO_END arrives and fades it out after ANIM_CONNECTING_END,
 * timing the fade against the circle's final spin.
 */
using Prime31.MessageKit;
using Prime31.ZestKit;
using Jalvevan;
using TMPro;
using UnityEngine;

public class ConnectingTextAnim : MonoBehaviour
{
	public float CircleCompleteTimeSeconds = 1.3f;
	public float CircleInitialRotationDegrees = 70f;
	public float TextFadeOutStartDegrees = 130f;
	public float TextFadeOutDegree = 80f;
	private TextMeshPro connectingText;

	private void OnEnable()
	{
		MessageKit.addObserver(AnimEvent.ANIM_GO_END, animAppearance);
		MessageKit.addObserver(AnimEvent.ANIM_CONNECTING_END, animDisappearance);
	}

	private void Start()
	{
		connectingText = base.gameObject.GetComponent<TextMeshPro>();
		connectingText.alpha = 0f;
	}

	private void animAppearance()
	{
		connectingText.FadeIn(0.3f).start();
		connectingText.transform.ZKlocalPositionTo(new Vector3(-4f, 0f, 60f), 0.3f).start();
	}

	private void animDisappearance()
	{
		// The defaults give a 1.3 × 80 / 360 ≈ 0.29 s fade after a 1.3 × (70 + 130) / 360 ≈ 0.72 s
		// delay.
		float duration = CircleCompleteTimeSeconds * TextFadeOutDegree / 360f;
		connectingText.FadeOut(duration).setDelay(CircleCompleteTimeSeconds * (CircleInitialRotationDegrees + TextFadeOutStartDegrees) / 360f).start();
	}

	private void OnDisable()
	{
		MessageKit.removeObserver(AnimEvent.ANIM_GO_END, animAppearance);
		MessageKit.removeObserver(AnimEvent.ANIM_CONNECTING_END, animDisappearance);
	}
}
