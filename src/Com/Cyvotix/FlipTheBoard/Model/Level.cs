/*
 * Records one level's progress: its index and its achievement, with status checks derived from the
 * stored completion status.
 */
using System;
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.Model {
    [Serializable]
    public class Level
    {
        public int index;
        public LevelAchievement levelAchievement;

        /// <summary>
        /// Leaves levelAchievement null, so it must be assigned before the status properties are
        /// read.
        /// </summary>
        public Level()
        {
        }

        public Level(int index, LevelAchievement levelAchievement)
        {
            this.index = index;
            this.levelAchievement = levelAchievement;
        }

        public bool IsLocked
        {
            get { return levelAchievement.completionStatus == AchievementUtils.LevelCompletionStatus.Locked; }
        }

        public bool IsUnlocked
        {
            get { return levelAchievement.completionStatus == AchievementUtils.LevelCompletionStatus.Unlocked; }
        }

        public bool IsPerfect
        {
            get { return levelAchievement.completionStatus == AchievementUtils.LevelCompletionStatus.Perfect; }
        }

        public bool IsComplete
        {
            // Any finished status counts, NoStars included.
            get { return !IsLocked && !IsUnlocked; }
        }
    }
}
