/*
 * Posts the result it was given as a MessageKit SHARE message; a click before a result has been
 * set does nothing.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Prime31.MessageKit;
using Jalvevan;
using Jalvevan.Store.DataModel;
using Jalvevan.Analytics;

public class ShareButton : ButtonBase, IPointerClickHandler {
	
	private JalvevanResult result;
	
	public void OnPointerClick(PointerEventData eventData)
	{
		if (null != result)
		{
			MessageKit<JalvevanResult>.post((int)MessageType.SHARE, result);
		}
	}

	public void SetResult(JalvevanResult result)
	{
		this.result = result;
	}

}
