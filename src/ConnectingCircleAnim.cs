/*
 * Spins the connecting circle while waiting for a server, then hands off to the gauge. On
 * ANIM_GO_END it spins the object. At the end of each spin it checks GlobalTestConfiguration for a
 * current server, spinning again up to 60 times and recording elapsed time to analytics. Once a
 * server exists it spins once more and posts ANIM_CONNECTING_END. It then cross-fades the top
 * circle's material into the bottom one and fades the bottom out, and the end of the cross-fade
 * posts ANIM_GAUGE_START. Start must have run before the event, because the tweens read the two
 * materials it caches.
 */
using Prime31.MessageKit;
using Prime31.ZestKit;
using Jalvevan;
using Jalvevan.Analytics;
using System.Diagnostics;
using UnityEngine;

public class ConnectingCircleAnim : MonoBehaviour
{
	public float CircleCompleteTimeSeconds = 1.3f;
	public float CircleInitialRotationDegrees = 70f;
	public float CircleXFadeStartDegrees = 90f;
	public float CircleXFadeOverDegree = 110f;
	public float CircleBottomFadeOutDegree = 100f;
	private Material topMaterial;
	private Material bottomMaterial;
	public GameObject CircleTop;
	public GameObject CircleBottom;
	/// <summary>
	/// Tries count from 1, so at most 60 spins run; at about 1.08 s per spin with the defaults,
	/// giving up takes roughly 65 s.
	/// </summary>
	private const int MAX_CONNECTING_TRIES = 60;

	private void OnEnable()
	{
		MessageKit.addObserver(AnimEvent.ANIM_GO_END, animRotateCircles);
	}

	private void Start()
	{
		topMaterial = CircleTop.GetComponent<MeshRenderer>().sharedMaterial;
		bottomMaterial = CircleBottom.GetComponent<MeshRenderer>().sharedMaterial;
		// These are shared materials, so the alpha set here applies to every renderer using them:
		// the bottom circle starts invisible and the top one fully shown.
		bottomMaterial.SetFloat("_Alpha", 0f);
		topMaterial.SetFloat("_Alpha", 1f);
	}

	private void animRotateCircles()
	{
		Stopwatch stopwatch = new Stopwatch();
		stopwatch.Start();
		rotateAgain(stopwatch, 1);
	}

	private void rotateAgain(Stopwatch watch, int tries)
	{
		newRotation(-1f * CircleInitialRotationDegrees).setCompletionHandler(delegate(TweenChain tw)
		{
			if (GlobalTestConfiguration.Instance.GetCurrentServer() == null)
			{
				if (tries < MAX_CONNECTING_TRIES)
				{
					AnalyticsFactory.Tracker.addTiming("Gauge", "GoEndToPingStartRetry", (long)watch.Elapsed.TotalMilliseconds);
					rotateAgain(watch, tries + 1);
				}
				else
				{
					watch.Stop();
					AnalyticsFactory.Tracker.addTiming("Gauge", "GoEndToPingStartFailed", (long)watch.Elapsed.TotalMilliseconds);
				}
			}
			else
			{
				watch.Stop();
				AnalyticsFactory.Tracker.addTiming("Gauge", "GoEndToPingStart", (long)watch.Elapsed.TotalMilliseconds);
				completeRotationAndXFade(tw);
			}
		}).start();
	}

	private void completeRotationAndXFade(TweenChain tween)
	{
		newRotation(-1f * CircleInitialRotationDegrees).start();
		MessageKit.post(AnimEvent.ANIM_CONNECTING_END);
		TweenChain tweenChain = new TweenChain();
		tweenChain.appendTween(createXFade());
		tweenChain.appendTween(createCircleBottomFadeOut());
		tweenChain.start();
	}

	private TweenParty createXFade()
	{
		// With the defaults the fade lasts 1.3 × 110 / 360 ≈ 0.40 s and waits 1.3 × (70 + 90) /
		// 360 ≈ 0.58 s, which converts degrees of the concurrent spin into seconds.
		float duration = CircleCompleteTimeSeconds * CircleXFadeOverDegree / 360f;
		TweenParty tweenParty = new TweenParty(duration);
		tweenParty.addTween(new FloatTween(new MaterialAlphaTweenTarget(topMaterial), 1f, 0f, duration).setFrom(1f).setEaseType(EaseType.Linear)).addTween(new FloatTween(new MaterialAlphaTweenTarget(bottomMaterial), 0f, 1f, duration).setEaseType(EaseType.Linear))
			.setDelay(CircleCompleteTimeSeconds * (CircleInitialRotationDegrees + CircleXFadeStartDegrees) / 360f)
			.setEaseType(EaseType.Linear);
		tweenParty.setCompletionHandler(delegate
		{
			MessageKit.post(AnimEvent.ANIM_GAUGE_START);
		});
		return tweenParty;
	}

	private TweenChain newRotation(float angle)
	{
		TweenChain tweenChain = new TweenChain();
		for (int i = 1; i < 6; i++)
		{
			// Each step targets the absolute angle angle × i, so with -70 the five steps reach
			// -70, -140, -210, -280 and -350 degrees, each taking a sixth of
			// CircleCompleteTimeSeconds.
			Quaternion rotation = Quaternion.RotateTowards(Quaternion.identity, Quaternion.Euler(0f, 0f, angle * i), 360f);
			tweenChain.appendTween(base.transform.ZKlocalRotationTo(rotation, CircleCompleteTimeSeconds / 6f).setEaseType(EaseType.Linear));
		}
		return tweenChain;
	}

	private ITween<float> createCircleBottomFadeOut()
	{
		float duration = CircleCompleteTimeSeconds * CircleBottomFadeOutDegree / 360f;
		return new FloatTween(new MaterialAlphaTweenTarget(bottomMaterial), 1f, 0f, duration).setFrom(1f).setEaseType(EaseType.Linear);
	}

	private void OnDisable()
	{
		MessageKit.removeObserver(AnimEvent.ANIM_GO_END, animRotateCircles);
	}
}
