using UnityEngine;
using UnityEngine.EventSystems;
using Prime31.MessageKit;
using Jalvevan;

/// <summary>
/// Asks DownloadCSVHandler to export all results on click.
/// </summary>
public class ExportCSVButton : ButtonBase, IPointerClickHandler
{
	public void OnPointerClick( PointerEventData eventData )
	{
		MessageKit.post( ShareEvent.SHARE_CSV_RESULTS );
	}
}
