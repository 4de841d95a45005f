/*
 * Helpers that destroy, activate or deactivate every direct child of a GameObject or Transform;
 * grandchildren are only affected through their parent.
 */
using UnityEngine;

namespace Com.Cyvotix.Framework
{
	public static class CommonUtils
	{
		public static void DestroyAllChildren(Transform parent)
		{
			// Object.Destroy takes effect at the end of the frame, so the children stay attached
			// while this loop walks them.
			foreach (Transform child in parent)
				Object.Destroy(child.gameObject);
		}

		public static void ActivateAllChildren(GameObject go)
		{
			SetAllChildrenActive(go, true);
		}

		public static void DeactivateAllChildren(GameObject go)
		{
			SetAllChildrenActive(go, false);
		}

		private static void SetAllChildrenActive(GameObject go, bool active)
		{
			int childCount = go.transform.childCount;
			for (int i = 0; i < childCount; i++)
				go.transform.GetChild(i).gameObject.SetActive(active);
		}
	}
}
