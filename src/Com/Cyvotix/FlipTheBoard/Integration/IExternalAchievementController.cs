/*
 * A platform's achievements and leaderboard service, as ExternalAchievementManager drives it.
 */
using System.Collections.Generic;

namespace Com.Cyvotix.FlipTheBoard.Integration
{
    public interface IExternalAchievementController
    {
        void Initialize();
        void ResetAchievements();
        void ShowAchievements();
        void ShowLeaderBoards();
        void SubmitAllAchievements(List<MobileReward> rewards);
        void ReportLeaderboardScore(int score);
    }
}
