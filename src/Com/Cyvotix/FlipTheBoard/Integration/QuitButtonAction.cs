/*
 * Quits the application when the back key is released on Android; other platforms ignore it.
 */
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.Integration
{
	public class QuitButtonAction : MonoBehaviour
	{
		private void Update()
		{
			if (Application.platform == RuntimePlatform.Android && Input.GetKeyUp(KeyCode.Escape)) {
				Application.Quit();
			}
		}
	}
}
