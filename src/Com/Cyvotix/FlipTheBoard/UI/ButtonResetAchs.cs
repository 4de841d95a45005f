/*
 * On click, clears the player's achievements through GameCenterManager.
 */
using Com.Cyvotix.FlipTheBoard.Integration;
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.UI
{
	public class ButtonResetAchs : MonoBehaviour
	{
		public ExternalAchievementManager externalAchievementManager;

		private void OnClick()
		{
			GameCenterManager.resetAchievements();
		}
	}
}
