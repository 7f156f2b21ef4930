/*
 * Controls one result header for the test event in SelectedEvent. When connecting ends it slides
 * down by Delta and starts FadeInHalf tweens. When that event's stage starts it fades fully in,
 * and when the stage ends it shows the event's final reading. Runner handlers only set isStarted
 * and currentValue, and Update turns them into tweens and text. A new run resets the header to
 * half alpha with a "..." placeholder, and a gauge cancel hides it and moves it back up.
 */
using System.Collections.Generic;
using UnityEngine;

using Prime31.ZestKit;
using Prime31.MessageKit;

using TMPro;

using static Jalvevan.SharedSuite.ProgressListener;
using Jalvevan.SharedSuite.Generated;
using System;
using SharedSuite = Jalvevan.SharedSuite;

public class TransitionDown : MonoBehaviour
{
	public TextMeshPro NumbersValue;

	public float Duration = 0.3f;
	public float Delta = 6.3f;

	public Color IconColor = Color.white;

	/// <summary>
	/// -1 marks no pending value; any reading of 0 or above is written by the next Update, which
	/// then sets it back to -1.
	/// </summary>
	private volatile float currentValue = -1;

	public TestEvent SelectedEvent;

	/// <summary>
	/// Tweens started by Update, kept so reset can stop them; the list is cleared only in reset.
	/// </summary>
	private List<ITweenable> tweens = new List<ITweenable>(); 

	/// <summary>
	/// True while the header sits Delta below its start; it guards both moves so each offset is
	/// applied once per direction.
	/// </summary>
	public bool movedDownAlready = false;

	private TextMeshPro valueText;

	private TextMeshPro[] texts;

	private SpriteRenderer[] renderers;

	private volatile bool isStarted = false;

	void OnEnable()
	{
		Prime31.MessageKit.MessageKit.addObserver(Jalvevan.AnimEvent.ANIM_GO_START, reset);
		Prime31.MessageKit.MessageKit.addObserver(Jalvevan.AnimEvent.ANIM_GAUGE_CANCEL, headerFreshState);
		Prime31.MessageKit.MessageKit.addObserver(Jalvevan.AnimEvent.ANIM_CONNECTING_END, fadeMoveDown);

		Prime31.MessageKit.MessageKit<Jalvevan.SharedSuite.TestRunner>.addObserver(Jalvevan.EngineEvent.ENGINE_INIT, addHandlers);
	}

	void addHandlers(SharedSuite.TestRunner runner)
	{
		runner.addEndHandler(this.endedHandler);
		runner.addStartHandler(this.startedHandler);
	}	

	public void hide()
	{
		this.reset();
		if (texts == null)
		{
			// texts is filled in Start, so before Start there is nothing to hide.
			return;
		}
		foreach (var t in texts)
		{
			if (t.Equals(this.NumbersValue))
			{
				t.text = "...";
			}
			ZestKit.instance.stopAllTweensWithTarget(t, true);
			t.FadeOut(0.0001f).start();
		}

		foreach (var r in renderers)
		{
			ZestKit.instance.stopAllTweensWithTarget(r, true);
			r.FadeOut(0.0001f).start();
		}

	}



	public void moveUp()
	{
		if (!movedDownAlready)
		{
			return;
		}

		movedDownAlready = false;
		ZestKit.instance.stopAllTweensWithTarget(this.gameObject, true);
		// Moves back up by the same Delta almost instantly, after stopping any tweens still
		// running on the object.
		this.gameObject.MoveUp(Delta, 0.0001f).start();
	}

	public void headerFreshState()
	{
		hide();
		moveUp();

	}

	public void fadeMoveDown()
	{
		if (!movedDownAlready)
		{
			this.gameObject.MoveDown(Delta, Duration).start();
			foreach (var t in texts)
			{				
				t.FadeInHalf(Duration).start();
			}

			foreach (var r in renderers)
			{

				r.FadeInHalf(Duration).start();
			}

			movedDownAlready = true;
		}
	}

	void startedHandler(TestEvent evt, Jalvevan.SharedSuite.Generated.Suite suite)
	{

		if (SelectedEvent == evt) {
			isStarted = true;
		}
	}

	void endedHandler(TestEvent evt, Jalvevan.SharedSuite.Generated.Suite suite, SharedSuite.Generated.Reading reading)
	{
		if (SelectedEvent == evt)
		{
			this.currentValue = evt.Equals(TestEvent.Latency) ? reading.AsLatencyMS() : reading.AsSpeedMbps();
		}
	}

	void Start()
	{
		texts = this.gameObject.GetComponentsInChildren<TMPro.TextMeshPro>();
		renderers = this.gameObject.GetComponentsInChildren<SpriteRenderer>();

		foreach (var t in texts)
		{			
			t.alpha = 0;
			if (t.Equals(this.NumbersValue))
			{
				valueText = t;
				t.text = "...";
			}
		}

		foreach (var r in renderers)
		{
			var c = Color.white;
			c.a = 0;
			r.color = c;
		}
	}

	private void reset()
	{
		// Nothing to undo unless the header has been moved down.
		if (movedDownAlready)
		{
			foreach (var t in tweens)
			{
				t.stop(false);
			}

			foreach (var t in texts)
			{
				t.alpha = 0.5f;
				if (t.Equals(this.NumbersValue))
				{
					t.text = "...";
				}
			}

			foreach (var r in renderers)
			{
				var c = Color.white;
				c.a = 0.5f;
				r.color = c;
			}

			tweens.Clear();
		}
	}

	// Update is called once per frame
	void Update()
	{
		if (isStarted)
		{			
			foreach (var t in texts)
			{
				var tween = t.FadeIn(Duration);
				tweens.Add(tween);
				tween.start();
			}
			foreach (var r in renderers)
			{
				// Icons are tinted with IconColor at half alpha before fading in.
				IconColor.a = 0.5f;
				r.color = this.IconColor;
				var tween = r.FadeIn(Duration);
				tweens.Add(tween);
				tween.start();
			}
			isStarted = false;
		}
		if (currentValue >= 0)
		{
			if (SelectedEvent == TestEvent.Latency)
			{
				// Latency shows whole milliseconds, so 23.6 reads "24"; other events show two
				// decimals, so 94.126 reads "94.13".
				this.valueText.text = this.currentValue.ToString("0");
			}
			else
			{
				this.valueText.text = this.currentValue.ToString("0.00");
			}
			this.currentValue = -1;
		}
	}

	public void SetValue(float value)
	{
		// Setting both fields means the next Update fades the header in and shows the number in
		// the same frame.
		this.currentValue = value;
		isStarted = true;
	}

	void OnDisable()
	{
		Prime31.MessageKit.MessageKit.removeObserver(Jalvevan.AnimEvent.ANIM_GO_START, reset);
		Prime31.MessageKit.MessageKit.removeObserver(Jalvevan.AnimEvent.ANIM_GAUGE_CANCEL, headerFreshState);
		Prime31.MessageKit.MessageKit.removeObserver(Jalvevan.AnimEvent.ANIM_CONNECTING_END, fadeMoveDown);

		Prime31.MessageKit.MessageKit<Jalvevan.SharedSuite.TestRunner>.removeObserver(Jalvevan.EngineEvent.ENGINE_INIT, addHandlers);
	}
}
