/*
 * Drives the speed gauge during a test. ANIM_GAUGE_START sweeps the gauge arc, fades in the needle
 * and number labels, and starts the test runner. Progress readings write currentValue, and Update
 * turns it into the needle angle, highlight arc and label colours each frame. When a stage ends,
 * the end handler raises flags that Update turns into a repeating task winding the needle down.
 * After that the task either starts the next stage or posts ANIM_GAUGE_END. Started tweens are
 * kept in tweens so ANIM_GAUGE_END can stop them.
 */
using Prime31.MessageKit;
using Prime31.ZestKit;
using Jalvevan;
using Jalvevan.SharedSuite;
using Jalvevan.SharedSuite.Generated;
using static Jalvevan.SharedSuite.ProgressListener;
using Jalvevan.Util;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class GaugeAnim : MonoBehaviour
{
	public float GaugeCompleteTimeSeconds = 2f;
	private Color32 whiteColor = new Color32(200, 200, 200, byte.MaxValue);
	private Color32 blueColor = new Color32(35, 47, 78, byte.MaxValue);
	public GameObject GaugeRoot;
	public BuildCircleMesh Gauge;
	private BuildCircleMesh GaugeHighlight;
	public BuildCircleMesh GaugeHighlightDownload;
	public BuildCircleMesh GaugeHighlightUpload;
	public GameObject NumberParent;
	public GameObject GaugeNeedle;
	private TestRunner testRunner;
	private volatile float currentValue;
	private bool transitionScreen;
	private bool finishedStage;
	private bool latencyFinishedStage;
	private List<ITweenable> tweens = new List<ITweenable>();
	private TextMeshPro[] numberChildren;

	private void OnEnable()
	{
		Prime31.MessageKit.MessageKit.addObserver(AnimEvent.ANIM_GAUGE_START, startGaugeAnimations);
		Prime31.MessageKit.MessageKit.addObserver(AnimEvent.ANIM_GAUGE_END, endGaugeAnimations);
		Prime31.MessageKit.MessageKit<TestRunner>.addObserver(EngineEvent.ENGINE_INIT, addHandlers);
	}

	private void endGaugeAnimations()
	{
		// Stops every tween collected by startGaugeAnimations, hides the needle and empties the
		// list so a later run starts with none.
		foreach (ITweenable tween in tweens)
		{
			tween.stop(false);
		}
		GaugeNeedle.GetComponent<MeshRenderer>().sharedMaterial.SetFloat("_Alpha", 0f);
		tweens.Clear();
	}

	private void addHandlers(TestRunner runner)
	{
		runner.addProgressHandler(progressHandler);
		runner.addEndHandler(endedHandler);
	}

	private void Start()
	{
		currentValue = 0f;
		hideText(NumberParent);
		GaugeHighlight = GaugeHighlightDownload;
		Material sharedMaterial = Gauge.GetComponent<MeshRenderer>().sharedMaterial;
		sharedMaterial.color = new Color(sharedMaterial.color.r, sharedMaterial.color.g, sharedMaterial.color.b, 1f);
		GaugeNeedle.GetComponent<MeshRenderer>().sharedMaterial.SetFloat("_Alpha", 0f);
		numberChildren = NumberParent.GetComponentsInChildren<TextMeshPro>();
		testRunner = new TestRunner();
	}

	private void progressHandler(ProgressListener.TestEvent evt, Suite suite, Reading reading)
	{
		switch (evt)
		{
		default:
			// Every event except Latency feeds the needle. Latency readings leave the value unchanged.
			currentValue = reading.AsSpeedMbps();
			break;
		case ProgressListener.TestEvent.Latency:
			break;
		}
	}

	private void endedHandler(ProgressListener.TestEvent evt, Suite suite, Reading reading)
	{
		// The last stage sends the screen to its end transition. Earlier non-ping stages only wind
		// the needle down, and latency also sets the latency flag.
		if (suite.getCurrentStage() == suite.getSuiteConfig().getStageConfigs().Count - 1)
		{
			transitionScreen = true;
			finishedStage = true;
		}
		else if (evt != ProgressListener.TestEvent.Latency)
		{
			finishedStage = true;
		}
		// Polled every 0.1 s by the task that the last number label's fade starts; once this is
		// set, that task starts the next stage.
		if (evt == ProgressListener.TestEvent.Latency)
		{
			latencyFinishedStage = true;
		}
	}

	private void Update()
	{
		if (currentValue > 0f)
		{
			highlightText(currentValue);
		}
		// The flag is cleared at once so only one wind-down task starts per stage end; the task
		// runs every 0.05 s until the value falls to 0.1 or below, then snaps it to zero.
		if (finishedStage)
		{
			finishedStage = false;
			ActionTask.every(0.05f, null, delegate(ActionTask act)
			{
				currentValue = Jalvevan.Util.Gauge.DecreaseFloat(currentValue);
				try
				{
					updateNeedleWithValue(currentValue);
				}
				catch (Exception ex)
				{
					// Exceptions from the needle update are logged so the repeating task keeps
					// running toward its stop condition.
					Debug.Log(ex);
				}
				if (currentValue <= 0.1f)
				{
					currentValue = 0f;
					act.stop(true);
					finishedStage = false;
					// After the last stage the screen ends; otherwise the highlight switches to
					// the upload arc when one is set, and the next stage starts.
					if (transitionScreen)
					{
						transitionScreen = false;
						Prime31.MessageKit.MessageKit.post(AnimEvent.ANIM_GAUGE_END);
					}
					else
					{
						if (GaugeHighlightUpload != null)
						{
							GaugeHighlight = GaugeHighlightUpload;
							GaugeHighlight.gameObject.FadeIn(0.001f).start();
						}
						testRunner.StartNextStage();
					}
				}
			});
		}
		else
		{
			updateNeedleWithValue(currentValue);
		}
	}

	private void updateNeedleWithValue(float speed)
	{
		// Unity's == null is also true for destroyed objects, so the needle is left alone once any
		// of these pieces is gone.
		if (!(GaugeNeedle == null) && !(GaugeHighlight == null) && !(GaugeNeedle.transform == null) && !(GaugeNeedle.transform.parent == null))
		{
			float angle = Jalvevan.Util.Gauge.CalculateAngleFromMbps(speed);
			GaugeNeedle.transform.parent.localEulerAngles = new Vector3(0f, 0f, angle);
			// The highlight arc ends opposite the needle: an angle of 90 gives an end angle of
			// 270.
			GaugeHighlight.endAngle = 360f - angle;
		}
	}

	private void startGaugeAnimations()
	{
		GaugeHighlight.gameObject.FadeIn(0.001f).start();
		float sweepDelay = 0.27f;
		// The arc grows from 40 to 320 degrees over GaugeCompleteTimeSeconds after a 0.27 s wait;
		// the needle and labels fade in only when it finishes.
		FloatTween floatTween = new FloatTween(new CircleAngleTweenTarget(Gauge), 40f, 320f, GaugeCompleteTimeSeconds);
		floatTween.setDelay(sweepDelay);
		floatTween.setEaseType(EaseType.Linear);
		tweens.Add(floatTween);
		floatTween.setCompletionHandler(delegate
		{
			FloatTween needleFade = new FloatTween(new MaterialAlphaTweenTarget(GaugeNeedle.GetComponent<MeshRenderer>().sharedMaterial), 0f, 1f, 0.7f);
			tweens.Add(needleFade);
			needleFade.start();
			TextMeshPro[] labels = NumberParent.GetComponentsInChildren<TextMeshPro>();
			float labelDelay = 0f;
			foreach (TextMeshPro textMeshPro in labels)
			{
				textMeshPro.alpha = 0f;
				textMeshPro.faceColor = whiteColor;
				// Each label fades in over 0.15 s, then turns from white to blue over 0.1 s, and
				// each starts 0.04 s after the one before; ten labels would put the last start at
				// 0.36 s.
				ITween<float> fadeTween = new FloatTween(new PropertyTarget<float>(textMeshPro, "alpha"), 0f, 1f, 0.15f).setDelay(labelDelay);
				ITween<Color32> colorTween = new Color32Tween(new PropertyTarget<Color32>(textMeshPro, "faceColor"), whiteColor, blueColor, 0.1f).setDelay(labelDelay);
				TweenChain tweenChain = new TweenChain();
				tweenChain.appendTween(fadeTween);
				tweenChain.appendTween(colorTween);
				// Only the last label's chain waits on latencyFinishedStage before starting the
				// next stage and enabling the camera on the needle's parent.
				if (textMeshPro == labels[labels.Length - 1])
				{
					tweenChain.setCompletionHandler(delegate
					{
						ActionTask.every(0.1f, null, delegate(ActionTask act)
						{
							if (latencyFinishedStage)
							{
								act.stop(true);
								testRunner.StartNextStage();
								GaugeNeedle.transform.parent.GetComponent<Camera>().enabled = true;
							}
						});
					});
				}
				tweens.Add(tweenChain);
				tweenChain.start();
				labelDelay += 0.04f;
			}
		}).start();
		// 0.32 s after the call, while the sweep is still running, the runner is set up from
		// GlobalTestConfiguration and its first stage is started.
		ActionTask.afterDelay(sweepDelay + 0.05f, null, delegate
		{
			GlobalTestConfiguration config = GlobalTestConfiguration.Instance;
			testRunner.Init(config.GetCurrentServer(), config.GetServerConfigOptions(), config.GetServerConfigClient(), config.GetPacketLossConfig(), config.Location);
			testRunner.StartNextStage();
		});
	}

	private void hideText(GameObject parent)
	{
		foreach (TextMeshPro textMeshPro in parent.GetComponentsInChildren<TextMeshPro>())
		{
			textMeshPro.alpha = 0f;
		}
	}

	private void highlightText(float speed)
	{
		foreach (TextMeshPro textMeshPro in numberChildren)
		{
			// Every label's text must parse as a float or float.Parse throws; at 25 Mbps a label
			// reading 20 turns white and one reading 50 stays blue.
			float labelValue = float.Parse(textMeshPro.text);
			if (labelValue <= speed)
			{
				textMeshPro.faceColor = whiteColor;
			}
			else
			{
				textMeshPro.faceColor = blueColor;
			}
		}
	}

	private void OnDisable()
	{
		Prime31.MessageKit.MessageKit.removeObserver(AnimEvent.ANIM_GAUGE_START, startGaugeAnimations);
		Prime31.MessageKit.MessageKit.removeObserver(AnimEvent.ANIM_GAUGE_END, endGaugeAnimations);
		Prime31.MessageKit.MessageKit<TestRunner>.removeObserver(EngineEvent.ENGINE_INIT, addHandlers);
	}

	private void OnDestroy()
	{
		if (testRunner != null)
		{
			testRunner.CancelStage();
			testRunner.removeAllHandlers();
		}
	}
}
