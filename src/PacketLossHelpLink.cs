/*
 * Hides the current UI root and shows an explanatory dialog; dismissing the dialog destroys it and
 * shows the root again.
 */
using UnityEngine;
using TMPro;
using UnityEngine.EventSystems;
using Prime31.MessageKit;
using Jalvevan;

public class PacketLossHelpLink : MonoBehaviour, IPointerClickHandler
{
	public void OnPointerClick(PointerEventData eventData)
	{
		gameObject.transform.root.gameObject.SetActive(false);
		GameObject dlg = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/Dialog"));
		dlg.transform.position = new Vector3(0, 10, -10);
		Dialog dialog = dlg.GetComponentInChildren<Dialog>();
		dialog.SetTitle("No Packet Loss Data");
		dialog.SetBody("Packet loss data will appear in Jalvevan results only when you test to servers that support this capability.");
		Assets.Jalvevan.Util.TranslationUtil.updateLocalization(dlg);

		dialog.SetOnDismiss(()=>
		{
			dlg.SetActive(false);
			Destroy(dlg);
			
			gameObject.transform.root.gameObject.SetActive(true);
		});
	}
}
