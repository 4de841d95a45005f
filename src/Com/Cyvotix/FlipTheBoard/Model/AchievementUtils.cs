/*
 * Maps each level completion status to a gold star count, a score and an achievement item count,
 * using three lookup tables that the static constructor fills before first use. The statuses run
 * from Locked through Unlocked and NoStars up to Perfect, and only finished statuses carry stars,
 * points or items. Star lookups accept every status, score lookups fall back to zero, and item
 * lookups accept only finished statuses.
 */
using System.Collections.Generic;
using Com.Cyvotix.FlipTheBoard.Moves;

namespace Com.Cyvotix.FlipTheBoard.Model
{
    public static class AchievementUtils
    {
        private const int PointsForOneStar = 1;
        private const int PointsForTwoStars = 2;
        private const int PointsForAllStar = 3;
        private const int PointsForPerfect = 4;

        /// <summary>
        /// Has an entry for all seven statuses. AllStars and Perfect both give three stars, so only
        /// the score and item counts tell Perfect apart.
        /// </summary>
        private static readonly IDictionary<LevelCompletionStatus, int> _goldStarsCountDictionary;
        /// <summary>
        /// Only the four starred statuses have entries.
        /// </summary>
        private static readonly IDictionary<LevelCompletionStatus, int> _scoreDictionary;
        private static readonly IDictionary<LevelCompletionStatus, int> _achievementItemsCount;

        static AchievementUtils()
        {
            _goldStarsCountDictionary = new Dictionary<LevelCompletionStatus, int>();
            _scoreDictionary = new Dictionary<LevelCompletionStatus, int>();
            _achievementItemsCount = new Dictionary<LevelCompletionStatus, int>();
            InitGoldStarsDictionary();
            InitScoreDictionary();
            InitAchievementItemsCountDictionary();
        }

        private static void InitGoldStarsDictionary()
        {
            _goldStarsCountDictionary[LevelCompletionStatus.Locked] = 0;
            _goldStarsCountDictionary[LevelCompletionStatus.Unlocked] = 0;
            _goldStarsCountDictionary[LevelCompletionStatus.NoStars] = 0;
            _goldStarsCountDictionary[LevelCompletionStatus.OneStar] = 1;
            _goldStarsCountDictionary[LevelCompletionStatus.TwoStars] = 2;
            _goldStarsCountDictionary[LevelCompletionStatus.AllStars] = 3;
            _goldStarsCountDictionary[LevelCompletionStatus.Perfect] = 3;
        }

        private static void InitScoreDictionary()
        {
            _scoreDictionary[LevelCompletionStatus.OneStar] = PointsForOneStar;
            _scoreDictionary[LevelCompletionStatus.TwoStars] = PointsForTwoStars;
            _scoreDictionary[LevelCompletionStatus.AllStars] = PointsForAllStar;
            _scoreDictionary[LevelCompletionStatus.Perfect] = PointsForPerfect;
        }

        private static void InitAchievementItemsCountDictionary()
        {
            _achievementItemsCount[LevelCompletionStatus.NoStars] = 0;
            _achievementItemsCount[LevelCompletionStatus.OneStar] = 1;
            _achievementItemsCount[LevelCompletionStatus.TwoStars] = 2;
            _achievementItemsCount[LevelCompletionStatus.AllStars] = 3;
            _achievementItemsCount[LevelCompletionStatus.Perfect] = 4;
        }

        public static int GetStarCount(LevelCompletionStatus levelCompletionStatus)
        {
            return _goldStarsCountDictionary[levelCompletionStatus];
        }

        /// <summary>
        /// Statuses without an entry score zero: Locked, Unlocked and NoStars all return 0, while
        /// Perfect returns 4.
        /// </summary>
        public static int GetScoreForStatus(LevelCompletionStatus completionStatus)
        {
            if (!_scoreDictionary.ContainsKey(completionStatus))
            {
                return 0;
            }

            return _scoreDictionary[completionStatus];
        }

        /// <summary>
        /// Locked and Unlocked have no entry, so the dictionary indexer throws KeyNotFoundException
        /// for them; NoStars returns 0 and Perfect returns 4.
        /// </summary>
        public static int GetAchievementItemCount(LevelCompletionStatus levelCompletionStatus)
        {
            return _achievementItemsCount[levelCompletionStatus];
        }

        /// <summary>
        /// Numbered in order of progress, so every value above Unlocked marks a finished level.
        /// </summary>
        public enum LevelCompletionStatus
        {
            Locked = 0,
            Unlocked = 1,
            NoStars = 2,
            OneStar = 3,
            TwoStars = 4,
            AllStars = 5,
            Perfect = 6
        }
    }
}
