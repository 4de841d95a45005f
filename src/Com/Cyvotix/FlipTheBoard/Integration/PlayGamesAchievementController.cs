/*
 * Connects the game to Google Play Games through Unity's Social API for sign-in, achievements and
 * the leaderboard. Initialize must run first: it makes Play Games the active Social platform and
 * starts sign-in. When the sign-in callback fires, success or not, it enables the achievement
 * buttons.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Com.Cyvotix.Framework;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using GooglePlayGames;

namespace Com.Cyvotix.FlipTheBoard.Integration
{
	public class PlayGamesAchievementController : MonoBehaviour, IExternalAchievementController
	{
		private const string LeaderboardId = "LEADERBOARD_ID";
		private bool _isWaitingForAuth;

		public void Initialize()
		{
			PlayGamesPlatform.Activate();
			Authenticate();
		}

		public void ResetAchievements()
		{
			GameCenterPlatform.ResetAllAchievements(delegate(bool success)
			{
				Debug.Log("Achievements reseted");
			});
		}

		public void ShowAchievements()
		{
			Social.ShowAchievementsUI();
		}

		public void ShowLeaderBoards()
		{
			((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(LeaderboardId);
		}

		public void SubmitAllAchievements(List<MobileReward> rewards)
		{
			foreach (var mobileReward in rewards) {
				SubmitAchievementProgress(mobileReward);
			}
		}

		private void SubmitAchievementProgress(MobileReward reward)
		{
			// Rewards that are not complete are not reported; complete ones are always reported at
			// 100 percent.
			if (!reward.IsComplete()) {
				return;
			}

			Social.ReportProgress(reward.Id, MoblieAchievementUtils.AchievementCompletePercent, delegate(bool success)
			{
				// The log shows the reward's own computed percentage, not the 100 that was sent.
				Debug.Log("Progress " + reward.Id + " with percentage " + reward.CalculatePercentageProgress());
			});
		}

		public void ReportLeaderboardScore(int score)
		{
			Social.ReportScore(score, LeaderboardId, delegate(bool success) {});
		}

		public float RetrieveAchievementProgress(string id)
		{
			return 0f;
		}

		public void Authenticate()
		{
			Debug.Log("Android auth");
			// An already signed-in user causes no callback, so the buttons are not enabled from
			// here.
			if (!Social.localUser.authenticated) {
				_isWaitingForAuth = true;
				Social.localUser.Authenticate(delegate(bool success)
				{
					_isWaitingForAuth = false;
					MonoSingleton<ExternalAchievementManager>.Instance.EnableButtons();
				});
			}
		}
	}
}
