/*
 * Turns a TextMeshPro label into a link that opens the server selection page, switching between a
 * plain and a clickable look when MessageKit messages arrive. It only listens while the component
 * is enabled.
 */
using UnityEngine;
using TMPro;
using UnityEngine.EventSystems;
using Prime31.MessageKit;
using Jalvevan;
using Assets.Jalvevan.UI.Animation;

public class ChangeHostLink : MonoBehaviour, IPointerClickHandler
{
	public static string CLICKABLE_HINT = "<sprite index=0>";
	private HandCursor handCursor;
	private bool isEnabled = true;

	void OnEnable()
	{
		MessageKit.addObserver((int)MessageType.UNCLICKABLE, hide);
		MessageKit.addObserver((int)MessageType.CLICKABLE, show);
	}

	public bool isLinkEnabled()
	{
		return isEnabled;
	}

	/**
	 * @brief show static display mode
	 */
	private void hide()
	{
		this.isEnabled = false;
		this.handCursor.enabled = false;
		
		TextMeshPro tmPro = GetComponent<TextMeshPro>();
		tmPro.color = new Color32(255, 255, 255, 255);
		// Replace strips every copy of the hint, so a single UNCLICKABLE message undoes several
		// CLICKABLE ones.
		tmPro.text = tmPro.text.Replace(CLICKABLE_HINT, string.Empty);
	}

	/**
	 * @brief show interactive display
	 */
	private void show()
	{
		this.isEnabled = true;
		this.handCursor.enabled = true;
		TextMeshPro tmPro = GetComponent<TextMeshPro>();
		tmPro.color = new Color32(28, 191, 255, 255);
		// Each CLICKABLE message appends another copy of the hint sprite.
		tmPro.text += CLICKABLE_HINT;
	}

	void Start()
	{
		this.handCursor = gameObject.GetComponent<HandCursor>();
	}

	/// <summary>
	/// A click does nothing while the link is shown as plain text, or while the server list is
	/// null.
	/// </summary>
	public void OnPointerClick(PointerEventData eventData)
	{
		if (!this.isEnabled)
			return;

		if (GlobalTestConfiguration.Instance.GetServers() == null)
			return;

		NavigationManager.TransitionTo("ServerSelection");
	}
	
	void OnDisable()
	{
		MessageKit.removeObserver((int)MessageType.UNCLICKABLE, hide);
		MessageKit.removeObserver((int)MessageType.CLICKABLE, show);
	}
}
