/*
 * Loads the saved progress of every level pack and turns it into achievement progress and a
 * leaderboard score. It hands both to the platform's achievement controller (Game Center on an
 * iPhone, Play Games elsewhere), which Init creates and initializes. UpdateExternalAchievements
 * reads progress once and passes the same list to both
 * update steps, so achievements and score always come from the same data. The show and reset calls
 * go straight to the controller, so Init must run before any of them.
 */
using System.Collections.Generic;
using Com.Cyvotix.FlipTheBoard.Model;
using Com.Cyvotix.Framework;
using UnityEngine;
using Com.Cyvotix.FlipTheBoard.PersistantStorage;

namespace Com.Cyvotix.FlipTheBoard.Integration
{
    /// <summary>
    /// This class represents the AchievementManager,
    /// it handles all the achievements operations,
    /// creating, submiting, updating and displaying.
    /// </summary>
    [RequireComponent(typeof(AchievementsCreator))]
    public class ExternalAchievementManager : MonoSingleton<ExternalAchievementManager>
    {
        public GameObject achievementsButton, leaderboardsButton;

        /// <summary>
        /// Set only in Init; every other public method calls through it, so calling them before
        /// Init throws a NullReferenceException.
        /// </summary>
        private IExternalAchievementController _externalAchievementController;

        public override void Init()
        {
            _externalAchievementController = (Application.platform == RuntimePlatform.IPhonePlayer)
                ? gameObject.AddComponent<GameCenterAchievementController>()
                : gameObject.AddComponent<PlayGamesAchievementController>();
            _externalAchievementController.Initialize();

            Debug.Log("ExternalAchievementManager inited.");
        }

        public void EnableButtons()
        {
            achievementsButton.Enable();
            leaderboardsButton.Enable();
        }

        public void ResetAchievements()
        {
            _externalAchievementController.ResetAchievements();
        }

        public void ShowAchievements()
        {
            _externalAchievementController.ShowAchievements();
        }

        public void ShowLeaderBoards()
        {
            _externalAchievementController.ShowLeaderBoards();
        }

        public void UpdateExternalAchievements()
        {
            var levelPacks = new ProgressStorageManager().LoadProgressTotal();

            UpdateAchievements(levelPacks);
            UpdateLeaderBoard(levelPacks);
        }

        private void UpdateAchievements(List<LevelPack> levelPacks)
        {
            Debug.Log("ExternalAchievementManager - UpdateAchievements()");
            // RequireComponent on the class keeps an AchievementsCreator on this GameObject, and
            // this GetComponent call relies on that.
            List<MobileReward> achievementsToSubmit = GetComponent<AchievementsCreator>().CreateAchievements(levelPacks);

            _externalAchievementController.SubmitAllAchievements(achievementsToSubmit);
            // The reward list that was just submitted is then also saved locally.
            new ProgressStorageManager().SaveGameCenterProgress(achievementsToSubmit);
        }

        private void UpdateLeaderBoard(List<LevelPack> levelPacks)
        {
            Debug.Log("Update Leaderboards");
            int scoreToSubmit = MoblieAchievementUtils.CalculatePacksLeaderBoardScore(levelPacks);

            Debug.Log("UpdateLeaderBoard() total score is : " + scoreToSubmit);
            _externalAchievementController.ReportLeaderboardScore(scoreToSubmit);
        }
    }
}
