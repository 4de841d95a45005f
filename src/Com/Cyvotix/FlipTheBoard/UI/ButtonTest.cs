/*
 * On click, reports three star-collector achievements at 100 percent and a score of 111 to a
 * leaderboard through GameCenterManager.
 */
using UnityEngine;
using Com.Cyvotix.FlipTheBoard.Integration;

namespace Com.Cyvotix.FlipTheBoard.UI
{
	public class ButtonTest : MonoBehaviour
	{
		public ExternalAchievementManager externalAchievementManager;

		private void OnClick()
		{
			GameCenterManager.submitAchievement(MoblieAchievementUtils.AchievementCompletePercent, "star_collector_bronze");
			GameCenterManager.submitAchievement(MoblieAchievementUtils.AchievementCompletePercent, "star_collector_silver");
			GameCenterManager.submitAchievement(MoblieAchievementUtils.AchievementCompletePercent, "star_collector_gold");

			GameCenterManager.reportScore(111, "pbleaderboard001");
		}
	}
}
