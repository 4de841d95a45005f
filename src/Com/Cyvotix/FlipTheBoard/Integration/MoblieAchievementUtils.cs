/*
 * Holds the achievement and leaderboard ids for both phone platforms, the star and wrench
 * thresholds, and the score that each level completion status is worth. A static constructor fills
 * three lookup tables once: collectable targets for the star and wrench tiers, display titles, and
 * points per completion status. The target and title tables are keyed by iOS ids, so
 * GetAmountToComplete and GetAchievementTitle accept only iOS ids. CalculatePacksLeaderBoardScore
 * adds up points pack by pack, and ToDictionary lets callers find packs by name.
 */
using Com.Cyvotix.FlipTheBoard.Managers;
using Com.Cyvotix.FlipTheBoard.Model;
using UnityEngine;
using System.Collections.Generic;

namespace Com.Cyvotix.FlipTheBoard.Integration
{
    public static class MoblieAchievementUtils
    {
        public const float AchievementCompletePercent = 100f;
        public const string LeaderBoardId_IOS = "pbleaderboard001";
        public const string LeaderBoardId_ANDROID = "ANDROID_LEADERBOARD_ID";

        public const string StarsCollectorBronzeId_IOS = "star_collector_bronze";
        public const string StarsCollectorSilverId_IOS = "star_collector_silver";
        public const string StarsCollectorGoldId_IOS = "star_collector_gold";

        public const string WrenchCollectorBronzeId_IOS = "wrench_collector_bronze";
        public const string WrenchCollectorSilverId_IOS = "wrench_collector_silver";
        public const string WrenchCollectorGoldId_IOS = "wrench_collector_gold";

        public const string CityCompleteId_IOS = "city_complete";
        public const string CityCompletePerfectId_IOS = "city_complete_perfect";

        public const string FactoryCompleteId_IOS = "factory_complete";
        public const string FactoryCompletePerfectId_IOS = "factory_complete_perfect";

        public const string LabCompleteId_IOS = "laboratory_complete";
        public const string LabCompletePerfectId_IOS = "laboratory_complete_perfect";

        public const string StarsCollectorBronzeId_ANDROID = "ANDROID_ACHIEVEMENT_ID_STAR_BRONZE";
        public const string StarsCollectorSilverId_ANDROID = "ANDROID_ACHIEVEMENT_ID_STAR_SILVER";
        public const string StarsCollectorGoldId_ANDROID = "ANDROID_ACHIEVEMENT_ID_STAR_GOLD";

        public const string WrenchCollectorBronzeId_ANDROID = "ANDROID_ACHIEVEMENT_ID_WRENCH_BRONZE";
        public const string WrenchCollectorSilverId_ANDROID = "ANDROID_ACHIEVEMENT_ID_WRENCH_SILVER";
        public const string WrenchCollectorGoldId_ANDROID = "ANDROID_ACHIEVEMENT_ID_WRENCH_GOLD";

        public const string CityCompleteId_ANDROID = "ANDROID_ACHIEVEMENT_ID_CITY_COMPLETE";
        public const string CityCompletePerfectId_ANDROID = "ANDROID_ACHIEVEMENT_ID_CITY_COMPLETE_PERFECT";

        public const string FactoryCompleteId_ANDROID = "ANDROID_ACHIEVEMENT_ID_FACTORY_COMPLETE";
        public const string FactoryCompletePerfectId_ANDROID = "ANDROID_ACHIEVEMENT_ID_FACTORY_COMPLETE_PERFECT";

        public const string LabCompleteId_ANDROID = "ANDROID_ACHIEVEMENT_ID_LAB_COMPLETE";
        public const string LabCompletePerfectId_ANDROID = "ANDROID_ACHIEVEMENT_ID_LAB_COMPLETE_PERFECT";

        /// <summary>
        /// Star tiers are compared against one total of stars across all packs, so a single player
        /// total moves all three tiers at once; a player with 30 stars is past the bronze threshold
        /// of 25 and short of silver (200) and gold (500).
        /// </summary>
        public const int NumberOfStarsToGetBronze = 25;
        public const int NumberOfStarsToGetSilver = 200;
        public const int NumberOfStarsToGetGold = 500;

        /// <summary>
        /// Wrench tiers work the same way over the total wrench count, with thresholds of 5, 50 and
        /// 150.
        /// </summary>
        public const int NumberOfWrenchesToGetBronze = 5;
        public const int NumberOfWrenchesToGetSilver = 50;
        public const int NumberOfWrenchesToGetGold = 150;

        /// <summary>
        /// Points added to the leaderboard score for each completed level, by its completion
        /// status; a better status always earns more, from 1 for one star up to 4 for perfect.
        /// </summary>
        private const int PointsForOneStar = 1;
        private const int PointsForTwoStars = 2;
        private const int PointsForAllStar = 3;
        private const int PointsForPerfect = 4;

        //achievement id  -> number of collectables to collect
        private static readonly IDictionary<string, int> _amountsToCollect = new Dictionary<string, int>();
        /// <summary>
        /// Display titles keyed by iOS id, covering all twelve achievements; GetAchievementTitle
        /// reads from this table.
        /// </summary>
        private static readonly IDictionary<string, string> _achievementTitles = new Dictionary<string, string>();

        /// <summary>
        /// Maps a level's completion status to its leaderboard points; GetScoreForStatus scores any
        /// status with no entry here as zero.
        /// </summary>
        private static readonly IDictionary<AchievementUtils.LevelCompletionStatus, int> _scoreDictionary =
                 new Dictionary<AchievementUtils.LevelCompletionStatus, int>();

        /// <summary>
        /// Builds a new list of the twelve iOS achievement ids on every read, so a caller can
        /// change the list it gets without affecting later reads.
        /// </summary>
        public static List<string> AchievementIds
        {
            get
            {
                var ids = new List<string>();

                ids.Add(StarsCollectorBronzeId_IOS);
                ids.Add(StarsCollectorSilverId_IOS);
                ids.Add(StarsCollectorGoldId_IOS);
                ids.Add(WrenchCollectorBronzeId_IOS);
                ids.Add(WrenchCollectorSilverId_IOS);
                ids.Add(WrenchCollectorGoldId_IOS);
                ids.Add(CityCompleteId_IOS);
                ids.Add(CityCompletePerfectId_IOS);
                ids.Add(FactoryCompleteId_IOS);
                ids.Add(FactoryCompletePerfectId_IOS);
                ids.Add(LabCompleteId_IOS);
                ids.Add(LabCompletePerfectId_IOS);

                return ids;
            }
        }

        /// <summary>
        /// Runs once, before the first call to any static method of this class, so the three tables
        /// are always filled before any lookup.
        /// </summary>
        static MoblieAchievementUtils()
        {
            PopulateCollectableAmountsDictionary();
            InitAchievementTitlesDictionary();
            InitScoreDictionary();
        }

        private static void PopulateCollectableAmountsDictionary()
        {
            _amountsToCollect[StarsCollectorBronzeId_IOS] = NumberOfStarsToGetBronze;
            _amountsToCollect[StarsCollectorSilverId_IOS] = NumberOfStarsToGetSilver;
            _amountsToCollect[StarsCollectorGoldId_IOS] = NumberOfStarsToGetGold;
            _amountsToCollect[WrenchCollectorBronzeId_IOS] = NumberOfWrenchesToGetBronze;
            _amountsToCollect[WrenchCollectorSilverId_IOS] = NumberOfWrenchesToGetSilver;
            _amountsToCollect[WrenchCollectorGoldId_IOS] = NumberOfWrenchesToGetGold;
        }

        private static void InitAchievementTitlesDictionary()
        {
            _achievementTitles[StarsCollectorBronzeId_IOS] = "Star Collector Bronze";
            _achievementTitles[StarsCollectorSilverId_IOS] = "Star Collector Silver";
            _achievementTitles[StarsCollectorGoldId_IOS] = "Star Collector Gold";
            _achievementTitles[WrenchCollectorBronzeId_IOS] = "Wrench Collector Bronze";
            _achievementTitles[WrenchCollectorSilverId_IOS] = "Wrench Collector Silver";
            _achievementTitles[WrenchCollectorGoldId_IOS] = "Wrench Collector Gold";
            _achievementTitles[CityCompleteId_IOS] = "City Explorer";
            _achievementTitles[CityCompletePerfectId_IOS] = "City Master";
            _achievementTitles[FactoryCompleteId_IOS] = "Factory Explorer";
            _achievementTitles[FactoryCompletePerfectId_IOS] = "Factory Master";
            _achievementTitles[LabCompleteId_IOS] = "Laboratory Explorer";
            _achievementTitles[LabCompletePerfectId_IOS] = "Laboratory Master";
        }

        private static void InitScoreDictionary()
        {
            _scoreDictionary[AchievementUtils.LevelCompletionStatus.OneStar] = PointsForOneStar;
            _scoreDictionary[AchievementUtils.LevelCompletionStatus.TwoStars] = PointsForTwoStars;
            _scoreDictionary[AchievementUtils.LevelCompletionStatus.AllStars] = PointsForAllStar;
            _scoreDictionary[AchievementUtils.LevelCompletionStatus.Perfect] = PointsForPerfect;
        }

        /// <summary>
        /// Throws KeyNotFoundException for any id outside the twelve iOS ids, including every
        /// Android id.
        /// </summary>
        public static string GetAchievementTitle(string id)
        {
            return _achievementTitles[id];
        }


        /// <summary>
        /// Only the six star and wrench iOS ids have a target here; level pack ids and all Android
        /// ids throw InvalidOperationException instead of returning a default.
        /// </summary>
        public static int GetAmountToComplete(string achievementId)
        {
            if (!_amountsToCollect.ContainsKey(achievementId)) throw new System.InvalidOperationException("This achievement id progress is not found");


            return _amountsToCollect[achievementId];
        }

        /// <summary>
        /// Registers each iOS id listed here with GameCenterManager, one call per id.
        /// </summary>
        public static void RegisterGameCenterAchievements()
        {
            GameCenterManager.registerAchievement(StarsCollectorBronzeId_IOS);
            GameCenterManager.registerAchievement(StarsCollectorSilverId_IOS);
            GameCenterManager.registerAchievement(StarsCollectorGoldId_IOS);
            GameCenterManager.registerAchievement(WrenchCollectorBronzeId_IOS);
            GameCenterManager.registerAchievement(WrenchCollectorSilverId_IOS);
            GameCenterManager.registerAchievement(WrenchCollectorGoldId_IOS);
            GameCenterManager.registerAchievement(CityCompleteId_IOS);
            GameCenterManager.registerAchievement(CityCompletePerfectId_IOS);
            GameCenterManager.registerAchievement(FactoryCompleteId_IOS);
            GameCenterManager.registerAchievement(FactoryCompletePerfectId_IOS);
            GameCenterManager.registerAchievement(LabCompleteId_IOS);
            GameCenterManager.registerAchievement(LabCompletePerfectId_IOS);
        }

        /// <summary>
        /// Adds up CalculatePackScore over every pack, and an empty list scores 0. For example, a
        /// pack whose levels end AllStars, TwoStars and then one unfinished level, plus a second
        /// pack whose first level is Perfect, scores 3 + 2 + 4 = 9.
        /// </summary>
        public static int CalculatePacksLeaderBoardScore(List<LevelPack> packs)
        {
            int score = 0;

            // go level after level in the packs - completed levels has score points.
            foreach (var pack in packs)
            {
                score += CalculatePackScore(pack);
            }

            return score;
        }

        /// <summary>
        /// Walks the levels in order and stops at the first level that is not complete, so
        /// completed levels after a gap add nothing: AllStars, unfinished, Perfect scores 3, not 7.
        /// </summary>
        private static int CalculatePackScore(LevelPack pack)
        {
            int score = 0;

            foreach (var level in pack.levels)
            {
                // Returning here instead of skipping means only the unbroken run of completed
                // levels from the start of the pack is counted.
                if (!level.IsComplete) return score;

                score += GetScoreForStatus(level.levelAchievement.completionStatus);
            }

            return score;
        }

        /// <summary>
        /// Checks the table before reading it, so a status with no entry scores 0 instead of
        /// throwing.
        /// </summary>
        private static int GetScoreForStatus(AchievementUtils.LevelCompletionStatus completionStatus)
        {
            if (!_scoreDictionary.ContainsKey(completionStatus)) return 0;

            return _scoreDictionary[completionStatus];
        }

        /// <summary>
        /// Keys packs by levelPackName; when two packs share a name, the later one in the list
        /// replaces the earlier, and a null name throws ArgumentNullException.
        /// </summary>
        public static Dictionary<string, LevelPack> ToDictionary(List<LevelPack> levelPacks)
        {
            var dictionary = new Dictionary<string, LevelPack>();

            foreach (var levelPack in levelPacks)
            {
                dictionary[levelPack.levelPackName] = levelPack;
            }
            return dictionary;
        }
    }
}
