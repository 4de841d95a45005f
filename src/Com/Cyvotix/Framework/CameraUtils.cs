/*
 * Converts the main camera's vertical field of view into the matching horizontal field of view, in
 * radians, using the camera's aspect ratio.
 */
using UnityEngine;

namespace Com.Cyvotix.Framework
{
	public static class CameraUtils
	{
		public static float GetHorizontalFovInRadians()
		{
			float fieldOfViewInDeg = Camera.main.fieldOfView;
			float fieldOfViewInRad = fieldOfViewInDeg * Mathf.Deg2Rad;
			float horizontalFov = 2f * Mathf.Atan(Mathf.Tan(fieldOfViewInRad / 2f) * Camera.main.aspect);
			return horizontalFov;
		}
	}
}
