/*
 * Animates a row of child text dots while a download or upload stage runs. Dots fade in and out
 * one after another, in child order for download and in reverse for upload. Runner handlers,
 * hooked once the engine initializes, set the current stage and the showDots flag. Update rebuilds
 * and restarts the chains whenever the previous pass has finished. The upload end or the gauge
 * animation end stops the chains and hides every dot.
 */
using Assets.Jalvevan.UI.Animation;
using UnityEngine;
using Prime31;
using Prime31.ZestKit;
using Jalvevan;
using SharedSuite = Jalvevan.SharedSuite;

public class ServerSelectionIndicatorAnimation : MonoBehaviour
{
	private TMPro.TextMeshPro[] dots;

	private bool showDots = false;

	private SharedSuite.ProgressListener.TestEvent currentEvent;

	private TweenChain[] currentAnimations;

	private bool isAnimationInProgress = false;

	void Awake()
	{
		Prime31.MessageKit.MessageKit<SharedSuite.TestRunner>.addObserver(EngineEvent.ENGINE_INIT, addHandlers);
		Prime31.MessageKit.MessageKit.addObserver(AnimEvent.ANIM_GAUGE_END, animEnd);
	}

	void animEnd()
	{
		showDots = false;
		if (currentAnimations != null)
		{
			stopAnimation();
			hideDots();
		}
	}
	
	void addHandlers(SharedSuite.TestRunner runner)
	{
		runner.addStartHandler(this.startHandler);
		runner.addEndHandler(this.endedHandler);
	}

	private void startHandler(SharedSuite.ProgressListener.TestEvent evt, SharedSuite.Generated.Suite suite)
	{
		this.currentEvent = evt;
		// Latency starts show no dots; currentEvent still changes, but Update only animates
		// Download and Upload.
		if(!evt.Equals(SharedSuite.ProgressListener.TestEvent.Latency))
		{
			showDots = true;
			// Clearing the flag lets the next Update build fresh chains for the new stage.
			isAnimationInProgress = false;
		}
	}

	private void endedHandler(SharedSuite.ProgressListener.TestEvent evt, SharedSuite.Generated.Suite suite, SharedSuite.Generated.Reading reading)
	{
		if (evt.Equals(SharedSuite.ProgressListener.TestEvent.Upload))
		{
			showDots = false;
			evt = SharedSuite.ProgressListener.TestEvent.Latency;

			if (currentAnimations != null)
			{
				stopAnimation();
				hideDots();
			}
		}
	}

	void Start ()
	{
		this.dots = this.gameObject.GetComponentsInChildren<TMPro.TextMeshPro>();
		currentAnimations = new TweenChain[this.dots.Length];
		hideDots();
	}

	void Update ()
	{
		if (showDots == false && dots[0].alpha > 0)
		{
			hideDots();
		}
		else if (!isAnimationInProgress)
		{
			switch (currentEvent)
			{
				case SharedSuite.ProgressListener.TestEvent.Download:
					stopAnimation();
					createAnimation();
					startAnimation();
					break;

				case SharedSuite.ProgressListener.TestEvent.Upload:
					stopAnimation();
					createAnimationReverse();
					startAnimation();
					break;
			}
		}
	}

	/// <summary>
	/// Creates the animation for Download 
	/// </summary>
	void createAnimation()
	{
		for (var i = 0; i < dots.Length; i++)
		{
			var dot = dots[i];
			appendToAnimations(dot, i);
		}
	}

	/// <summary>
	/// Creates the animation for Upload
	/// </summary>
	void createAnimationReverse()
	{
		for (var i = dots.Length - 1; i >= 0; i--)
		{
			var dot = dots[i];
			// The index is mirrored so the last dot gets slot and delay 0; with 4 dots, dot 3
			// starts at 0 s and dot 0 at 0.45 s.
			appendToAnimations(dot, dots.Length - 1 - i);
		}
	}

	void appendToAnimations(TMPro.TextMeshPro dot, int i)
	{
		var tChain = new TweenChain();
		var tween1 = dot.Fade(0, 1, 0.3f);
		// Dot i waits 0.15 s times i, fades in over 0.3 s and out over 0.3 s; with 3 dots the last
		// slot finishes at 0.9 s.
		tween1.setDelay(0.15f * i);
		var tween2 = dot.Fade(1, 0, 0.3f);
		tChain.appendTween(tween1);
		tChain.appendTween(tween2);

		currentAnimations[i] = tChain;
	}

	void startAnimation()
	{
		TweenChain tw = null;
		for (var i = 0; i < currentAnimations.Length; i++)
		{
			tw = currentAnimations[i];
			if (i == currentAnimations.Length - 1)
			{
				// Only the last slot's chain clears isAnimationInProgress, because it has the
				// longest delay and so finishes last; Update then starts the next pass.
				tw.setCompletionHandler(tween =>
				{
					this.isAnimationInProgress = false;
				});
			}
			tw.start();
		}
		this.isAnimationInProgress = true;
	}

	void stopAnimation()
	{
		foreach (var t in currentAnimations)
		{
			if (t == null)
			{
				// All slots are filled together, so a null slot means no chains have been built
				// yet.
				break;
			}
			t.stop(false);
		}
	}

	bool isAnimationStopped()
	{
		foreach (var t in currentAnimations)
		{
			if (t.isRunning())
			{
				return false;
			}			
		}
		return true;
	}

	void hideDots()
	{
		foreach (var d in dots)
		{
			d.FadeOut(0).start();
		}
	}

	void OnDestroy()
	{
		Prime31.MessageKit.MessageKit<SharedSuite.TestRunner>.removeObserver(EngineEvent.ENGINE_INIT, addHandlers);
		Prime31.MessageKit.MessageKit.removeObserver(AnimEvent.ANIM_GAUGE_END, animEnd);
	}
}
