// Stand-in for Unity's Social API: the active sign-in and achievements platform. The default one
// (GameCenterPlatform) signs in at once, keeps reports in memory and logs what it shows.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

namespace UnityEngine
{
    public static class Social
    {
        private static ISocialPlatform _active;

        static Social()
        {
            Player.Resetting += () => _active = null;
        }

        public static ISocialPlatform Active
        {
            // The default platform here is always GameCenterPlatform, on every runtime platform.
            // Unity picks Game Center only on iOS and a local platform elsewhere.
            get { return _active ?? (_active = new GameCenterPlatform()); }
            set { _active = value; }
        }

        public static ILocalUser localUser { get { return Active.localUser; } }
        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ShowAchievementsUI();
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ReportScore(long score, string board, Action<bool> callback);
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    public class GameCenterPlatform : ISocialPlatform
    {
        private static readonly Dictionary<string, double> Progress = new Dictionary<string, double>();
        private static readonly Dictionary<string, long> Scores = new Dictionary<string, long>();
        private readonly LocalUser _user = new LocalUser();

        static GameCenterPlatform()
        {
            Player.Resetting += () => { Progress.Clear(); Scores.Clear(); };
        }

        /// <summary>
        /// Only the in-memory progress is cleared; reported scores are kept. The callback gets true
        /// before the method returns, whereas Unity's Game Center reset answers later.
        /// </summary>
        public static void ResetAllAchievements(Action<bool> callback)
        {
            Progress.Clear();
            Debug.Log("[Social] achievements reset");
            callback(true);
        }

        public ILocalUser localUser { get { return _user; } }

        public void ShowAchievementsUI()
        {
            Debug.Log("[Social] achievements: " + string.Join(", ", Progress.Select(p => p.Key + " " + p.Value + "%")));
        }

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Progress[achievementID] = progress;
            Debug.Log("[Social] progress " + achievementID + " " + progress + "%");
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            Scores[board] = score;
            Debug.Log("[Social] score " + score + " on " + board);
            callback(true);
        }

        private class LocalUser : ILocalUser
        {
            public bool authenticated { get; private set; }

            public void Authenticate(Action<bool> callback)
            {
                authenticated = true;
                Debug.Log("[Social] signed in as Player");
                callback(true);
            }
        }
    }
}
