using System;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A notice with a title and a body; a click on it calls the dismiss action.
/// </summary>
public class Dialog : MonoBehaviour, IPointerClickHandler
{
	public TextMeshPro Title;

	public TextMeshPro Body;

	private Action onDismiss;

	public void SetTitle(string title)
	{
		Title.text = title;
	}

	public void SetBody(string body)
	{
		Body.text = body;
	}

	public void SetOnDismiss(Action onDismiss)
	{
		this.onDismiss = onDismiss;
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		if (null != onDismiss)
		{
			onDismiss();
		}
	}
}
