/*
 * Reports the game's analytics events, with their parameters, to Flurry.
 */
using System.Collections.Generic;
using Com.Cyvotix.FlipTheBoard.Model;

namespace Com.Cyvotix.FlipTheBoard.Integration
{
    /// <summary>
    /// Static entry points that send the game's analytics events to Flurry; callers need no
    /// instance.
    /// </summary>
    public static class FlurryAnalyticsLogger
    {
        /// <summary>
        /// Opens the Flurry session before logging SessionStarted, so that event is sent within it;
        /// AnalyticsManager.OnEndSession closes the session when the player leaves.
        /// </summary>
        public static void LogSessionStarted()
        {
            FlurryAgent.Instance.onStartSession();
            FlurryAgent.Instance.logEvent("SessionStarted");
        }

        public static void LogLevelLoaded(int levelIndex)
        {
            LogLevelEvent("LevelLoaded", levelIndex);
        }

        public static void LogLevelReloaded(int levelIndex)
        {
            LogLevelEvent("LevelReloaded", levelIndex);
        }

        /// <summary>
        /// Each value is sent as text: the level as a decimal number, the status as its enum
        /// member's name and the flag as True or False, so level 7 completed for the first time
        /// gives level=7 and firstTime=True.
        /// </summary>
        public static void LogLevelComplete(int levelIndex, AchievementUtils.LevelCompletionStatus status, bool firstTimeCompleted)
        {
            var parameters = new Dictionary<string, string>();
            parameters["level"] = levelIndex.ToString();
            parameters["status"] = status.ToString();
            parameters["firstTime"] = firstTimeCompleted.ToString();
            FlurryAgent.Instance.logEvent("LevelComplete", parameters);
        }

        public static void NextLevelButtonPressed()
        {
            FlurryAgent.Instance.logEvent("NextLevelButtonPressed");
        }

        public static void LogLevelPackEntered(string levelPackName)
        {
            LogPackEvent("LevelPackEntered", levelPackName);
        }

        public static void LogShowPacksGrid(string levelPackName)
        {
            LogPackEvent("ShowPacksGrid", levelPackName);
        }

        public static void LogSettingsEntered()
        {
            FlurryAgent.Instance.logEvent("SettingsEntered");
        }

        /// <summary>
        /// The event is named ProgressReset, not after this method, so reports list it under that
        /// name.
        /// </summary>
        public static void LogProgressReseted()
        {
            FlurryAgent.Instance.logEvent("ProgressReset");
        }

        public static void LogStartedShowingAds()
        {
            FlurryAgent.Instance.logEvent("StartedShowingAds");
        }

        /// <summary>
        /// Shared by the loaded and reloaded events; it uses the same level key as
        /// LogLevelComplete, so all three events can be grouped by level.
        /// </summary>
        private static void LogLevelEvent(string eventName, int levelIndex)
        {
            var parameters = new Dictionary<string, string>();
            parameters["level"] = levelIndex.ToString();
            FlurryAgent.Instance.logEvent(eventName, parameters);
        }

        /// <summary>
        /// Shared by the pack events; the pack name is sent exactly as given, under the key pack.
        /// </summary>
        private static void LogPackEvent(string eventName, string levelPackName)
        {
            var parameters = new Dictionary<string, string>();
            parameters["pack"] = levelPackName;
            FlurryAgent.Instance.logEvent(eventName, parameters);
        }
    }
}
