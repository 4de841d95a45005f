/*
 * Connects achievement progress to Apple Game Center. Initialize registers the achievement
 * definitions, attaches event handlers, keeps the object alive across scene loads, and then starts
 * Game Center. SubmitAllAchievements compares each reward's current percentage with the percentage
 * saved in local storage, shows a banner when a reward first reaches 100, and then submits
 * progress for every reward. The leaderboard calls and the reset, show and retrieve calls go
 * straight to GameCenterManager. The handlers mostly log results, and authentication enables the
 * achievement buttons.
 */
using System.Collections.Generic;
using Com.Cyvotix.FlipTheBoard.Core.Config;
using Com.Cyvotix.FlipTheBoard.PersistantStorage;
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.Integration
{
    public class GameCenterAchievementController : MonoBehaviour, IExternalAchievementController

    {
        public void Initialize()
        {
            // The handlers are attached before GameCenterManager.init, so they are already in
            // place when init runs.
            MoblieAchievementUtils.RegisterGameCenterAchievements();
            AddGameCenterListeners();

            DontDestroyOnLoad(gameObject);
            GameCenterManager.init();

            Debug.Log("GameCenterAchievementController inited");
        }

        void AddGameCenterListeners()
        {
            GameCenterManager.dispatcher.addEventListener(GameCenterEvents.GAME_CENTER_ACHIEVEMENTS_LOADED,
                OnAchievementsLoaded);
            GameCenterManager.dispatcher.addEventListener(GameCenterEvents.GAME_CENTER_ACHIEVEMENT_PROGRESS,
                OnAchievementProgress);

            GameCenterManager.dispatcher.addEventListener(GameCenterEvents.GAME_CENTER_ACHIEVEMENTS_RESET,
                OnAchievementsReset);

            GameCenterManager.dispatcher.addEventListener(GameCenterEvents.GAME_CENTER_LEADER_BOARD_SCORE_LOADED,
                OnLeaderBoardScoreLoaded);

            GameCenterManager.dispatcher.addEventListener(GameCenterEvents.GAME_CENTER_PLAYER_AUTHENTICATED, OnAuth);
        }

        public void ShowLeaderBoards()
        {
            GameCenterManager.showLeaderBoard("pbleaderboard001");
        }

        public void ReportLeaderboardScore(int score)
        {
            GameCenterManager.reportScore(score, "pbleaderboard001");
        }

        public void ResetAchievements()
        {
            GameCenterManager.resetAchievements();
        }

        public void ShowAchievements()
        {
            GameCenterManager.showAchievements();
        }

        /// <summary>
        /// Each reward's Id must be a key in the saved progress map, or the dictionary indexer
        /// throws KeyNotFoundException. Progress is submitted for every reward on every call,
        /// whether or not a banner was shown.
        /// </summary>
        public void SubmitAllAchievements(List<MobileReward> rewards)
        {
            var storageManager = new ProgressStorageManager();

            Dictionary<string, float> progressMap = storageManager.LoadGameCenterProgress();

            foreach (MobileReward reward in rewards)
            {
                var currentPercent = reward.CalculatePercentageProgress();
                var savedPercent = progressMap[reward.Id];

                if (IsTimeToShowAchievementBanner(currentPercent, savedPercent))
                {
                    ShowAchievementBanner(reward.Id);
                }

                SubmitAchievementProgress(reward);
            }
        }

        private void SubmitAchievementProgress(MobileReward reward)
        {
            GameCenterManager.submitAchievement(reward.CalculatePercentageProgress(), reward.Id, true);
        }

        private void ShowAchievementBanner(string achId)
        {
            GameCenterManager.showAchievementsBanner(MoblieAchievementUtils.GetAchievementTitle(achId));
        }

        /// <summary>
        /// A banner is shown only when a reward crosses the 100 mark. For example, saved 80 and
        /// current 100 gives true, but saved 100 and current 100 gives false, so it doesn't repeat.
        /// </summary>
        private bool IsTimeToShowAchievementBanner(float currentPercent, float savedPercent)
        {
            return (currentPercent >= MoblieAchievementUtils.AchievementCompletePercent) &&
                   (savedPercent < MoblieAchievementUtils.AchievementCompletePercent);
        }

        public float RetrieveAchievementProgress(string id)
        {
            return GameCenterManager.getAchievementProgress(id);
        }

        void OnAchievementsLoaded()
        {
            Debug.Log("Achievemnts was loaded from IOS Game Center");

            foreach (AchievementTemplate a in GameCenterManager.achievements)
            {
                Debug.Log(a.id + ":  " + a.progress);
            }
        }

        void OnAchievementsReset()
        {
            Debug.Log("All Achievemnts was reseted");
        }

        void OnAchievementProgress(CEvent e)
        {
            Debug.Log("OnAchievementProgress");
            AchievementTemplate tpl = e.data as AchievementTemplate;

            Debug.Log(tpl.id + ":  " + tpl.progress.ToString());
        }

        void OnLeaderBoardScoreLoaded(CEvent e)
        {
            LeaderBoardScoreData scoreData = e.data as LeaderBoardScoreData;
            // The loaded score is shown in a native message box with the leaderboard id as its
            // title.
            IOSNative.showMessage("Leader Board " + scoreData.leaderBoardId, "Score: " + scoreData.leaderBoardScore);
        }


        void OnAuth()
        {
            // Achievement buttons stay disabled until the player authenticates.
            ExternalAchievementManager.Instance.EnableButtons();
            Debug.Log("Player Authentificated.");
        }
    }
}
