/*
 * Maps a speed in Mbps to a needle angle on a fixed, non-linear dial by interpolating linearly
 * between the two dial marks around the speed. Also provides helpers to shrink a value and to swap
 * a gauge for a fresh instance.
 */
using Assets.Jalvevan.Util;
using System;
using UnityEngine;

namespace Jalvevan.Util
{
	public class Gauge
	{
		// Static Variables
		// angles and numbers both use a fixed scale
		private static float[] numbers = new float[]{ 0f, 2f, 5f, 10f, 20f, 50f, 150f, 300f, 500f };
		/// <summary>
		/// Paired by index with numbers, giving each mark's speed and its angle; angles fall as
		/// speeds rise.
		/// </summary>
		private static float[] angles = new float[]{ 320f, 280.4f, 246.2f, 213.8f, 178.5f, 144.5f, 112.5f, 73.6f, 39.2f };

		// Speedometer process
		public static float CalculateAngleFromMbps (float mbps)
		{
			if (mbps < 0f)
			{
				return angles [0];
			}

			int index = 0;

			// Finds the last mark at or below mbps. For 7 Mbps the loop stops at 10 with i=3, so
			// index is 2 and the angle is 246.2 + 2 × (−32.4) / 5 = 233.24.
			for (int i = 0; i < numbers.Length; i++)
			{
				if (numbers [i] > mbps)
				{
					index = Mathf.Max (0, i - 1);
					break;
				}
			}

			int nextIndex = Mathf.Min (8, index + 1);
			float number = numbers [index];
			float nextNumber = numbers [nextIndex];
			float angle = angles [index];
			float nextAngle = angles [nextIndex];

			// speedmeter angle
			float areaAngle = angle + (mbps - number) * (nextAngle - angle) / (nextNumber - number);
			// At 500 Mbps or more the loop never breaks and index stays 0. The extrapolated angle
			// then falls far below the last mark, and this clamp returns 39.2.
			areaAngle = Mathf.Max (areaAngle, angles [8]);

			return areaAngle;
		}

		// Used when results are returned and needs to decrease.
		public static float DecreaseFloat (float currentValue)
		{
			return currentValue - UnityEngine.Random.Range (currentValue * .2f, currentValue * .1f);
		}
		/// <summary>
		/// Hides the given object, instantiates the GaugeComponent prefab from Resources under the
		/// same parent, translates its texts and marks its animation as not the first run.
		/// </summary>
		public static void DisplayNewGauge(Transform transform, GameObject gameObject)
		{
			gameObject.SetActive(false);
			GameObject go = GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/GaugeComponent"));
			go.transform.parent = transform.parent; 

			TranslationUtil.updateLocalization(go);

			GaugeComponentAnim anim = go.GetComponent<GaugeComponentAnim>();
			anim.IsFirstTime = false;
		}
	}
}
