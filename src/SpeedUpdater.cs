/*
 * Shows the live test reading as a number with its unit and switches the label and stage icon as
 * the test moves from latency to download to upload. Runner handlers, hooked on engine init, only
 * write shared fields: stage, latest value and finished flag. Update compares the stage with the
 * last one animated and runs the matching fades, then writes the value text each frame. When a
 * download or upload stage ends, the shown value is stepped down toward zero.
 */
using Prime31;
using Prime31.ZestKit;
using Jalvevan;
using Jalvevan.SharedSuite;
using Jalvevan.SharedSuite.Generated;
using System;
using UnityEngine;

using Text = UnityEngine.UI.Text;
using SharedSuite = Jalvevan.SharedSuite;

public class SpeedUpdater : MonoBehaviour
{
	public float FadeDuration = 0.1f;

	public TMPro.TextMeshPro Numbers;

	public TMPro.TextMeshPro Label;

	public SpriteRenderer[] Icons;

	private volatile float lastValue;

	/// <summary>
	/// stageType is set by the start handler; stageTypeAnimated records which stage Update has
	/// already animated, so each change fades only once.
	/// </summary>
	private volatile StageType stageType = StageType.StageTypeLatency;
	private volatile StageType stageTypeAnimated = StageType.StageTypeLatency;

	private bool finishedStage = false;

	void OnEnable()
	{
		Prime31.MessageKit.MessageKit<SharedSuite.TestRunner>.addObserver(EngineEvent.ENGINE_INIT, addHandlers);
	}

	void addHandlers(SharedSuite.TestRunner runner)
	{
		runner.addStartHandler(this.startedHandler);
		runner.addProgressHandler(this.progressHandler);
		runner.addEndHandler(this.endedHandler);
	}
		

	void Start ()
	{
		this.Numbers.alpha = 0;
		this.Label.alpha = 0;
		
		foreach (var icon in Icons)
		{
			var color = icon.color;
			color.a = 0;
			icon.color = color;
		}
		this.Label.alpha = 0;

	}

	private void startedHandler(SharedSuite.ProgressListener.TestEvent evt, SharedSuite.Generated.Suite suite)
	{
		this.finishedStage = false;
		this.lastValue = 0;
		// Reads the stage type from the suite's stage configs at the current stage index.
		this.stageType = suite.getSuiteConfig().getStageConfigs()[suite.getCurrentStage()].m_stage;
	}

	/// <summary>
	/// Update this instance by the results.
	/// </summary>
	private void progressHandler(SharedSuite.ProgressListener.TestEvent evt, SharedSuite.Generated.Suite suite, SharedSuite.Generated.Reading reading)
	{
		// Latency is stored in milliseconds, every other event in megabits per second.
		this.lastValue = evt.Equals(SharedSuite.ProgressListener.TestEvent.Latency) ? reading.AsLatencyMS() : reading.AsSpeedMbps();
	}

	private void endedHandler(SharedSuite.ProgressListener.TestEvent evt, SharedSuite.Generated.Suite suite, SharedSuite.Generated.Reading reading)
	{
		if (evt.Equals(SharedSuite.ProgressListener.TestEvent.Latency) == false)
			this.finishedStage = true;
	}

	private float preChangeLastValue;

	void Update()
	{
		if (stageType != stageTypeAnimated)
		{
			this.lastValue = 0;
			switch (stageType)
			{
				case StageType.StageTypeLatency:
					this.Label.text = "ms";
					this.Numbers.FadeIn(FadeDuration).start();
					this.Label.FadeIn(FadeDuration).start();
					// Icons are indexed by stage, 0 latency, 1 download, 2 upload, so at least
					// three sprites must be assigned.
					this.Icons[0].FadeIn(FadeDuration).start();
					break;
				case StageType.StageTypeDownload:
					var tChain = new TweenChain();
					// The label fades out over half the duration, switches to "Mbps" once hidden,
					// then fades back in over the other half.
					tChain.appendTween(this.Label.FadeOut(FadeDuration / 2).setCompletionHandler(tw =>
					{
						{
							this.Label.text = "Mbps";
						}
					})
					);
					tChain.appendTween(this.Label.FadeIn(FadeDuration / 2));
					tChain.start();
					this.Icons[0].FadeOut(FadeDuration).start();
					this.Icons[1].FadeIn(FadeDuration).start();
					startNumbersAnimation();
					break;
				case StageType.StageTypeUpload:
					this.Icons[1].FadeOut(FadeDuration).start();
					this.Icons[2].FadeIn(FadeDuration).start();
					startNumbersAnimation();
					break;
			}
			stageTypeAnimated = stageType;
		}
		// One repeating task winds the value down; the flag is cleared as it starts, so no second
		// one starts on the next frame.
		if (finishedStage)
		{
			this.finishedStage = false;
			ActionTask.every(0.2f, null, act =>
			{
				// Every 0.2 s the value is reduced by DecreaseFloat; once it is 0.1 or less it
				// snaps to 0 and the task stops itself.
				this.lastValue = Jalvevan.Util.Gauge.DecreaseFloat(lastValue);
				this.Numbers.text = this.lastValue.ToString("0.00");
				if (lastValue <= 0.1f)
				{
					this.lastValue = 0;
					act.stop(true);
					this.finishedStage = false;
				}
			});
		}
		else
		{
            // Two decimals are always shown, so 7.5 reads "7.50".
            Numbers.text = this.lastValue.ToString("0.00");
        }
	}

	void startNumbersAnimation()
	{
		var tChain = new TweenChain();
		tChain.appendTween(this.Numbers.FadeOut(FadeDuration / 2));
		tChain.appendTween(this.Numbers.FadeIn(FadeDuration / 2));
		tChain.start();
	}

	void OnDisable()
	{
		Prime31.MessageKit.MessageKit<SharedSuite.TestRunner>.removeObserver(EngineEvent.ENGINE_INIT, addHandlers);
	}
}
