/*
 * Cancel button for a running test. It is enabled from a stage start until the upload stage ends
 * or an error arrives. When clicked it cancels the runner and posts the end and cancel animation
 * events.
 */
using Prime31.MessageKit;
using Jalvevan.Analytics;
using Jalvevan.SharedSuite;
using Jalvevan.SharedSuite.Generated;
using static Jalvevan.SharedSuite.ProgressListener;
using System;
using UnityEngine.EventSystems;

public class GaugeBackButton : ButtonBase, IPointerClickHandler, IEventSystemHandler
{
	private bool testStarted;
	private TestRunner runner;

	private void Awake()
	{
		// This subscribes in Awake, not OnEnable, and is removed in OnDestroy.
		Prime31.MessageKit.MessageKit<TestRunner>.addObserver(Jalvevan.EngineEvent.ENGINE_INIT, addHandlers);
	}

	private void OnDestroy()
	{
		Prime31.MessageKit.MessageKit<TestRunner>.removeObserver(Jalvevan.EngineEvent.ENGINE_INIT, addHandlers);
	}

	private void addHandlers(TestRunner runner)
	{
		this.runner = runner;
		runner.addStartHandler(startHandler);
		runner.addEndHandler(endedHandler);
		runner.addErrorHandler(errorHandler);
	}

	private void errorHandler(TestEvent evt, Suite suite, Exception ex)
	{
		testStarted = false;
	}

	private void endedHandler(TestEvent evt, Suite suite, Reading reading)
	{
		// The ends of earlier stages keep the button enabled; only the upload end turns it off.
		if (evt == TestEvent.Upload)
		{
			testStarted = false;
		}
	}

	private void startHandler(TestEvent evt, Suite suite)
	{
		testStarted = true;
	}

	private void Start()
	{
		disable(0.0001f);
	}

	private void Update()
	{
		// Handlers only set the flag, and the button state follows it here, so their calls take
		// effect on the next frame.
		if (testStarted && !isEnabled())
		{
			enable();
		}
		else if (!testStarted && isEnabled())
		{
			disable();
		}
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		// The runner is null before ENGINE_INIT and after a first click, so later clicks only post
		// the two events.
		if (runner != null)
		{
			AnalyticsFactory.Tracker.addEvent("cancelTest");
			runner.CancelStage();
			runner.removeAllHandlers();
			runner = null;
		}
		Prime31.MessageKit.MessageKit.post(Jalvevan.AnimEvent.ANIM_GAUGE_END);
		Prime31.MessageKit.MessageKit.post(Jalvevan.AnimEvent.ANIM_GAUGE_CANCEL);
		testStarted = false;
	}
}
