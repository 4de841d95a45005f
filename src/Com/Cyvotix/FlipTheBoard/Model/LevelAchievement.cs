/*
 * Holds one level's completion status; the parameterless constructor leaves it at the enum's zero
 * value, Locked.
 */
using System;

namespace Com.Cyvotix.FlipTheBoard.Model {
    [Serializable]
    public class LevelAchievement
    {
        public AchievementUtils.LevelCompletionStatus completionStatus;

        public LevelAchievement()
        {
        }

        public LevelAchievement(AchievementUtils.LevelCompletionStatus completionStatus)
        {
            this.completionStatus = completionStatus;
        }
    }
}
