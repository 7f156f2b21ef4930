/*
 * Moves, scales and finally replaces the gauge object as the start flow's events arrive.
 * ANIM_GO_START and, for the first gauge, ANIM_CONNECTING_END each move it down.
 * ANIM_GO_CIRCLE_END scales it to GoToConnectingScaleTo and then posts ANIM_GO_END, which starts
 * the connecting screens. ANIM_GAUGE_END fades it out, shows a new gauge and destroys this one
 * five seconds later. A runner error is only flagged by the handler and is handled in Update.
 */
using Assets.Jalvevan.UI.Animation;
using Prime31.MessageKit;
using Prime31.ZestKit;
using Jalvevan.SharedSuite;
using Jalvevan.SharedSuite.Generated;
using static Jalvevan.SharedSuite.ProgressListener;
using Jalvevan.Util;
using System;
using UnityEngine;

public class GaugeComponentAnim : MonoBehaviour
{
	public float GoToConnectingDurationSecs = 0.3f;
	public float GoToConnectingScaleTo = 0.85f;
	private ITween<Vector3> transition;
	public float FirstTimeMoveDuration = 0.7f;
	public float FirstTimeMoveDelta = 6f;
	public float GaugeXFadeTimeSeconds = 0.3f;
	public bool IsFirstTime = true;
	public float GaugeResetYOffset = 9f;
	private bool testErrored;

	private void OnEnable()
	{
		Prime31.MessageKit.MessageKit.addObserver(Jalvevan.AnimEvent.ANIM_GO_START, moveDownOnStart);
		Prime31.MessageKit.MessageKit.addObserver(Jalvevan.AnimEvent.ANIM_GO_CIRCLE_END, scaleUp);
		Prime31.MessageKit.MessageKit.addObserver(Jalvevan.AnimEvent.ANIM_CONNECTING_END, moveDown);
		Prime31.MessageKit.MessageKit.addObserver(Jalvevan.AnimEvent.ANIM_GAUGE_END, gaugeEnd);
		Prime31.MessageKit.MessageKit<TestRunner>.addObserver(Jalvevan.EngineEvent.ENGINE_INIT, addHandlers);
	}

	private void addHandlers(TestRunner runner)
	{
		runner.addErrorHandler(errorHandler);
	}

	private void errorHandler(TestEvent evt, Suite suite, Exception ex)
	{
		testErrored = true;
	}

	private void Start()
	{
		if (!IsFirstTime)
		{
			Vector3 localPosition = base.transform.localPosition;
			// A gauge that is not the first starts GaugeResetYOffset lower: with 9, a y of 3
			// becomes -6.
			base.transform.localPosition = new Vector3(localPosition.x, localPosition.y - GaugeResetYOffset, localPosition.z);
		}
	}

	private void Update()
	{
		if (testErrored)
		{
			// This instance ends itself and unregisters before posting ANIM_GAUGE_END, so its own
			// post does not run gaugeEnd a second time while other listeners still receive it.
			testErrored = false;
			gaugeEnd();
			Prime31.MessageKit.MessageKit.removeObserver(Jalvevan.AnimEvent.ANIM_GAUGE_END, gaugeEnd);
			Prime31.MessageKit.MessageKit.post(Jalvevan.AnimEvent.ANIM_GAUGE_END);
			NavigationManager.ShowErrorDialog();
			// The config's arrival dismisses the dialog, so it is fetched again.
			Prime31.MessageKit.MessageKit.post((int)Jalvevan.Constants.NotificationType.RELOAD_CONFIG);
		}
	}

	private void gaugeEnd()
	{
		base.gameObject.FadeOut(GaugeXFadeTimeSeconds).setCompletionHandler(delegate
		{
			Jalvevan.Util.Gauge.DisplayNewGauge(base.transform, base.gameObject);
		}).start();
		// Destroying after 5 s leaves the default 0.3 s fade and its completion handler time to
		// finish first.
		Invoke("destroyOldGauge", 5f);
	}

	private void destroyOldGauge()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void scaleUp()
	{
		// Scales with CubicOut to 0.85 over 0.3 s by default, keeping z at 1.
		ITween<Vector3> tween = base.transform.ZKlocalScaleTo(new Vector3(GoToConnectingScaleTo, GoToConnectingScaleTo, 1f), GoToConnectingDurationSecs).setEaseType(EaseType.CubicOut);
		tween.setCompletionHandler(delegate
		{
			Prime31.MessageKit.MessageKit.post(Jalvevan.AnimEvent.ANIM_GO_END);
		});
		tween.start();
	}

	private void moveDownOnStart()
	{
		transition = base.gameObject.MoveDown(FirstTimeMoveDelta, 0.3f);
		transition.start();
	}

	private void moveDown()
	{
		// Only the first gauge makes this second drop; later ones are already placed lower by
		// Start.
		if (IsFirstTime)
		{
			transition = base.gameObject.MoveDown(FirstTimeMoveDelta, FirstTimeMoveDuration);
			transition.start();
		}
	}

	private void OnDisable()
	{
		Prime31.MessageKit.MessageKit.removeObserver(Jalvevan.AnimEvent.ANIM_CONNECTING_END, moveDown);
		Prime31.MessageKit.MessageKit.removeObserver(Jalvevan.AnimEvent.ANIM_GO_START, moveDownOnStart);
		Prime31.MessageKit.MessageKit.removeObserver(Jalvevan.AnimEvent.ANIM_GAUGE_END, gaugeEnd);
		Prime31.MessageKit.MessageKit.removeObserver(Jalvevan.AnimEvent.ANIM_GO_CIRCLE_END, scaleUp);
		Prime31.MessageKit.MessageKit<TestRunner>.removeObserver(Jalvevan.EngineEvent.ENGINE_INIT, addHandlers);
	}
}
