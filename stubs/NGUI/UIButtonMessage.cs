// Stand-in for NGUI's UIButtonMessage: when clicked, sends functionName to target (or to itself).
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		GameObject go = target != null ? target : gameObject;
		if (!string.IsNullOrEmpty(functionName)) go.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
