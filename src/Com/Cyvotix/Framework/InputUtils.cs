/*
 * Reads a single finger through Unity's mouse API for button 0, which on touch devices follows the
 * primary touch. It also toggles multitouch and casts a physics ray from the camera through the
 * current pointer position, giving the first collider hit.
 */
using UnityEngine;

namespace Com.Cyvotix.Framework
{
	public static class InputUtils
	{
		private const int _leftMouseButtonCode = 0;

		public static bool IsMomentWhenFingerDown()
		{
			return Input.GetMouseButtonDown(_leftMouseButtonCode);
		}

		public static bool IsFingerStayingOnScreen()
		{
			return Input.GetMouseButton(_leftMouseButtonCode);
		}

		public static bool IsFingerLiftedUp()
		{
			return Input.GetMouseButtonUp(_leftMouseButtonCode);
		}

		public static void DisableMultitouch()
		{
			Input.multiTouchEnabled = false;
		}

		public static void EnableMultitouch()
		{
			Input.multiTouchEnabled = true;
		}

		public static bool RaycastCurrentTouchPosition(out Transform hitTransform)
		{
			bool hasHit = false;
			Vector2 position = Input.mousePosition;
			Ray ray = Camera.main.ScreenPointToRay(position);
			// Stays null when the ray hits nothing, so callers must check the returned bool before
			// using it.
			hitTransform = null;

			RaycastHit hit;
			if (Physics.Raycast(ray, out hit))
			{
				hasHit = true;
				hitTransform = hit.transform;
			}

			return hasHit;
		}
	}
}
