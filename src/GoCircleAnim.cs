/*
 * A Go button whose Start clones it into a ring that grows and fades in a loop repeated
 * int.MaxValue times. A click is accepted once. It posts ANIM_GO_START, removes the ring, fades
 * the button out and posts ANIM_GO_CIRCLE_END when the fade ends. While the ring exists, enabling
 * and disabling this object fade it in and out.
 */
using Prime31.MessageKit;
using Prime31.ZestKit;
using Jalvevan;
using Jalvevan.Analytics;
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class GoCircleAnim : MonoBehaviour, IPointerClickHandler, IEventSystemHandler
{
	private bool isClickActive;
	private HandCursor handCursor;
	public float RingScaleSize = 0.505f;
	public float RingDurationSecs = 2f;
	public float GoToConnectingDurationSecs = 0.3f;
	public bool EnableAnimateCircle = true;
	private GameObject clone;
	private TweenParty circleAnim;

	public bool IsClickActive
	{
		get
		{
			return isClickActive;
		}
		set
		{
			this.isClickActive = value;
			// handCursor is null until Start, so values set earlier, such as by the constructor,
			// only change the flag.
			if (!(this.handCursor == null))
			{
				this.handCursor.enabled = value;
			}
		}
	}

	public GoCircleAnim()
	{
		IsClickActive = true;
	}

	private void OnEnable()
	{
		// circleAnim is null until Start, so the first enable does nothing; exceptions from the
		// fade are logged through the analytics tracker.
		if (circleAnim != null)
		{
			try
			{
				clone.FadeIn(0.4f).start();
			}
			catch (Exception ex)
			{
				AnalyticsFactory.Tracker.logMessage(string.Format("{0} : {1}", ex.Message, ex.StackTrace));
			}
		}
	}

	private void OnDisable()
	{
		if (!(clone == null) && circleAnim != null && circleAnim.isRunning() && !(ZestKit.instance == null))
		{
			clone.FadeOut(0.4f).start();
		}
	}

	private void Start()
	{
		base.gameObject.GetComponent<MeshRenderer>().sharedMaterial.SetFloat("_Alpha", 1f);
		handCursor = base.gameObject.GetComponent<HandCursor>();
		if (!EnableAnimateCircle)
		{
			return;
		}
		clone = UnityEngine.Object.Instantiate(base.gameObject);
		clone.transform.SetParent(base.transform.parent, false);
		// The clone's own Start runs later and sees these flags, so it does not clone again and
		// ignores clicks; its collider is off as well.
		clone.GetComponent<GoCircleAnim>().EnableAnimateCircle = false;
		clone.GetComponent<GoCircleAnim>().IsClickActive = false;
		clone.GetComponent<BoxCollider>().enabled = false;
		Vector3 position = base.gameObject.transform.position;
		clone.transform.position = new Vector3(position.x, position.y, 0f);
		clone.transform.localScale = new Vector3(1f, 1f, 0f);
		// The clone gets its own copy of the material, so fading the ring leaves the button's
		// shared material at full alpha.
		clone.GetComponent<MeshRenderer>().sharedMaterial = new Material(base.gameObject.GetComponent<MeshRenderer>().sharedMaterial);
		Material sharedMaterial = clone.GetComponent<MeshRenderer>().sharedMaterial;
		ITween<Vector3> scaleTween = clone.transform.ZKlocalScaleTo(new Vector3(RingScaleSize, RingScaleSize, 0f), RingDurationSecs).setEaseType(EaseType.QuadOut);
		ITween<float> fadeTween = new FloatTween(new MaterialAlphaTweenTarget(sharedMaterial), 1f, 0f, RingDurationSecs).setEaseType(EaseType.QuadOut);
		circleAnim = new TweenParty(RingDurationSecs);
		circleAnim.addTween(scaleTween);
		circleAnim.addTween(fadeTween);
		circleAnim.setLoops(LoopType.RestartFromBeginning, int.MaxValue);
		circleAnim.start();
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		if (IsClickActive)
		{
			EnableAnimateCircle = false;
			IsClickActive = false;
			MessageKit.post(AnimEvent.ANIM_GO_START);
			if (circleAnim != null)
			{
				circleAnim.stop(true);
				circleAnim.recycleSelf();
				UnityEngine.Object.Destroy(clone);
			}
			TweenParty tweenParty = new TweenParty(GoToConnectingDurationSecs);
			Material sharedMaterial = base.gameObject.GetComponentInParent<MeshRenderer>().sharedMaterial;
			// The fade targets the shared material of the first MeshRenderer found on this object
			// or its parents.
			tweenParty.addTween(new FloatTween(new MaterialAlphaTweenTarget(sharedMaterial), 1f, 0f, GoToConnectingDurationSecs));
			tweenParty.setEaseType(EaseType.CubicOut);
			tweenParty.setCompletionHandler(delegate
			{
				MessageKit.post(AnimEvent.ANIM_GO_CIRCLE_END);
			});
			tweenParty.start();
		}
	}
}
