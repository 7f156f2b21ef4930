using UnityEngine;
using UnityEngine.EventSystems;
using Prime31.MessageKit;
using Jalvevan;
using Jalvevan.Store.DataModel;
using Assets.Jalvevan.UI.Animation;

/// <summary>
/// Stores the result set by the detail page; a click posts it as DELETE_RESULT and goes back.
/// </summary>
public class DeleteButton : ButtonBase, IPointerClickHandler {

	private JalvevanResult result;

	public void OnPointerClick(PointerEventData eventData)
	{
		// Cleared once posted, so a second click cannot delete the same result again.
		if (null != result)
		{
			MessageKit<JalvevanResult>.post(DeleteEvent.DELETE_RESULT, result);
			result = null;
			NavigationManager.Back();
		}
	}

	public void SetResult(JalvevanResult result)
	{
		this.result = result;
	}

}
