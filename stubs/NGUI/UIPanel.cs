// Stand-ins for NGUI's UIPanel, UIRoot (manualHeight: the UI's height in virtual pixels),
// UIAnchor, and UIWindow, the window switcher: Show(panel) hides the panel shown before and
// shows this one.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
}

public class UIRoot : MonoBehaviour
{
	public int manualHeight = 720;
}

public class UIAnchor : MonoBehaviour
{
}

public static class UIWindow
{
	public static UIPanel Current { get; private set; }

	static UIWindow()
	{
		Player.Resetting += delegate { Current = null; };
	}

	public static void Show(UIPanel panel)
	{
		if (Current != null && Current != panel) Current.gameObject.SetActive(false);
		Current = panel;
		panel.gameObject.SetActive(true);
	}
}
