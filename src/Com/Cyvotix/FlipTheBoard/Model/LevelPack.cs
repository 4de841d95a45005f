/*
 * Records progress for one level pack: its name and its ordered list of levels, plus totals
 * derived from them on every read. The level total comes from the pack's set count, not from the
 * list. The other totals walk the list from the start and stop early.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Com.Cyvotix.FlipTheBoard.PersistantStorage;

namespace Com.Cyvotix.FlipTheBoard.Model
{
    [Serializable]
    public class LevelPack
    {
        public const int LevelsPerScreen = 16;
        public List<Level> levels = new List<Level>();

        public string levelPackName;

        public LevelPack()
        {
        }

        public int NumberOfLevels
        {
            get { return CalculateNumberOfLevels(); }
        }

        public int CompletedLevelsCount
        {
            get { return CalculateCompletedLevels(); }
        }

        public int StarCount
        {
            get { return CalculateGoldenStars(); }
        }

        public int WrenchCount
        {
            get { return CalculateWrenches(); }
        }

        private int CalculateNumberOfLevels()
        {
            int setsCount = LevelSetsInfoReader.GetSetsByPackageName(levelPackName).Count;
            // Each set counts as LevelsPerScreen levels, so a pack with 3 sets reports 48 levels.
            return setsCount*LevelsPerScreen;
        }

        private int CalculateCompletedLevels()
        {
            int completedLevels = 0;
            foreach (var level in levels)
            {
                // Counts only the leading run of finished levels: the statuses OneStar, Perfect,
                // Unlocked, OneStar give 2.
                if (level.IsLocked || level.IsUnlocked)
                {
                    return completedLevels;
                }
                completedLevels++;
            }

            return completedLevels;
        }

        private int CalculateGoldenStars()
        {
            int result = 0;
            foreach (var level in levels)
            {
                // Stops at the first Locked level, while Unlocked levels are passed and add 0
                // stars. For OneStar, Perfect, Unlocked, Locked the total is 1 + 3 + 0 = 4.
                if (level.IsLocked)
                {
                    return result;
                }

                result += AchievementUtils.GetStarCount(level.levelAchievement.completionStatus);
            }

            return result;
        }

        private int CalculateWrenches()
        {
            int result = 0;
            foreach (var level in levels)
            {
                if (level.IsLocked)
                {
                    return result;
                }
                // Only Perfect levels before the first Locked one earn a wrench.
                if (level.IsPerfect)
                {
                    result++;
                }
            }

            return result;
        }
    }
}
