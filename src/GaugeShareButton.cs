/*
 * Share button that stays hidden until a test result is saved, then passes that result to a
 * ShareButton and fades in. A run starting or the gauge being cancelled hides it again. If the
 * result persistence manager does not exist yet, subscribing to its save event waits until it is
 * created.
 */
using Prime31.MessageKit;
using Jalvevan;
using Jalvevan.Store;
using Jalvevan.Store.DataModel;
using UnityEngine;

public class GaugeShareButton : ButtonBase
{
	public ShareButton shareButton;

	bool showButton = false;

	void OnEnable()
	{
		MessageKit.addObserver(AnimEvent.ANIM_GO_START, disable);
		MessageKit.addObserver(AnimEvent.ANIM_GAUGE_CANCEL, disable);

		if (GlobalTestConfiguration.Instance.GetResultPersistenceManager() == null)
		{
			GlobalTestConfiguration.Instance.ResultPersistenceCreated += result =>
			{
				subscribeToSaved();
			};
		}
		else
		{
			subscribeToSaved();
		}
	}

	/// <summary>
	/// Hides nearly instantly rather than over Duration; the MessageKit observers above call this
	/// overload.
	/// </summary>
	public void disable()
	{
		this.disable(0.0001f);
	}

	void subscribeToSaved()
	{
		GlobalTestConfiguration.Instance.GetResultPersistenceManager().OnSaved += (JalvevanResult res) =>
		{
			if (this.shareButton == null)
			{
				this.shareButton = base.GetComponent<ShareButton>();
			}
			if (this.shareButton != null)
			{
				this.shareButton.SetResult(res);
				this.showButton = true;
			}
		};
	}

	// Use this for initialization
	void Awake()
	{
		disable(0.0001f);
	}

	/// <summary>
	/// The save callback only sets showButton; the fade-in itself happens here, on the next frame.
	/// </summary>
	void Update()
	{
		if (showButton)
		{
			showButton = false;
			enable();
		}
	}


	void OnDisable()
	{
		MessageKit.removeObserver(AnimEvent.ANIM_GO_START, disable);
		MessageKit.removeObserver(AnimEvent.ANIM_GAUGE_CANCEL, disable);
	}

}
