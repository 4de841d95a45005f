// Stand-in for NGUI's UICamera: mainCamera is the camera carrying the UICamera, and Click (for the
// host, not NGUI's API) delivers a touch as NGUI does: OnPress(true), OnPress(false), OnClick.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public static Camera mainCamera
	{
		get
		{
			UICamera ui = (UICamera)FindObjectOfType(typeof(UICamera));
			return ui != null ? ui.GetComponent<Camera>() : null;
		}
	}

	public static bool Click(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;
		Collider c = go.GetComponent<Collider>();
		if (c == null || !c.enabled) return false;
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		return true;
	}
}
