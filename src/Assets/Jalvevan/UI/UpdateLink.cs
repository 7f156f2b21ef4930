/*
 * Forces its game object active as soon as the component wakes.
 */
using UnityEngine;
using Assets.Jalvevan.UI.Animation;

namespace Assets.Jalvevan.UI
{
	public class UpdateLink : MonoBehaviour
	{
		private void Awake ()
		{
			gameObject.SetActive (true);
		}
	}
}
