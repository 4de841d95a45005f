// Stand-in for the iOS plug-in's native pop-ups: IOSNative.showMessage logs a message box, and an
// IOSDialog stays open as IOSDialog.Current until the host answers it with Answer.
using UnityEngine;

public enum IOSDialogResult { YES, NO }

public static class IOSNative
{
	public static void showMessage(string title, string message)
	{
		Debug.Log("[iOS] message: " + title + " - " + message);
	}
}

public class IOSDialog : EventDispatcherBase
{
	public static IOSDialog Current { get; private set; }
	public string Title { get; private set; }
	public string Message { get; private set; }

	static IOSDialog()
	{
		Player.Resetting += delegate { Current = null; };
	}

	public static IOSDialog Create(string title, string message)
	{
		Current = new IOSDialog { Title = title, Message = message };
		Debug.Log("[iOS] dialog: " + title + " - " + message + " [Yes/No]");
		return Current;
	}

	public void Answer(IOSDialogResult result)
	{
		if (Current == this) Current = null;
		Debug.Log("[iOS] dialog answered " + result);
		dispatch("complete", result);
	}
}
