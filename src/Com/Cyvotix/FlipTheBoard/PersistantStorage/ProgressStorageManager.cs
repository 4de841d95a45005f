/*
 * Saves level-pack progress as XML files in Application.persistentDataPath, one file per pack
 * named after it, plus a gc file that pairs achievement ids with progress fractions. When a pack
 * file is missing or cannot be read, loading writes fresh defaults with the first level unlocked
 * and the rest locked. Saving reads the pack and raises one level's status only if the new status
 * ranks higher. It then unlocks the following level, records the pack's star count in
 * PlayerPrefsStorage and writes the file back. UnlockLevelUtils stores the star total from City
 * and Factory and treats the lab as unlocked once that total reaches 300.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Com.Cyvotix.FlipTheBoard.Integration;
using Com.Cyvotix.FlipTheBoard.Managers;
using Com.Cyvotix.FlipTheBoard.Model;
using Com.Cyvotix.Framework.Helpers;
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.PersistantStorage
{
    public class ProgressStorageManager
    {
        private const string GameCenterFileName = "gc";
        private readonly string PersistentDataPath = Application.persistentDataPath;
        /// <summary>
        /// Levels given one of these defaults share the same object within one manager instance
        /// until they are reloaded from disk.
        /// </summary>
        private readonly LevelAchievement LevelAchievementUnlocked = new LevelAchievement(AchievementUtils.LevelCompletionStatus.Unlocked);
        private readonly LevelAchievement LevelAchievementLocked = new LevelAchievement(AchievementUtils.LevelCompletionStatus.Locked);

        /// <summary>
        /// The order matters: PlayerPrefs and the external achievements are reset first, then the
        /// pack files are recreated as defaults, and the gc file is rewritten with zero progress
        /// last.
        /// </summary>
        public void ResetOverallProgress()
        {
            PlayerPrefsStorage.ResetProgress();

            UIManager.Instance.CurrentLevelPackName = "City";
            ExternalAchievementManager.Instance.ResetAchievements();

            DeleteLevelAchievementsProgress();
            CreateDefaultGameCenterAchievements();
            FlurryAnalyticsLogger.LogProgressReseted();

        }

        /// <summary>
        /// Deletes every .xml file in the persistent data folder, including gc.xml and any file
        /// this class did not write. LoadProgressTotal then finds no pack files and writes defaults
        /// for all three packs.
        /// </summary>
        private void DeleteLevelAchievementsProgress()
        {
            var fileNames = Directory.GetFiles(PersistentDataPath, "*.xml");
            foreach (var fileName in fileNames)
            {
                File.Delete(fileName);
            }
            LoadProgressTotal();
        }

        public List<LevelPack> LoadProgressTotal()
        {
            var totalLevelPacks = new List<LevelPack>();
            totalLevelPacks.Add(LoadProgress("City"));
            totalLevelPacks.Add(LoadProgress("Factory"));
            totalLevelPacks.Add(LoadProgress("Laboratory"));
            return totalLevelPacks;
        }

        /// <summary>
        /// Only City and Factory are loaded, because these are the packs whose stars count towards
        /// unlocking Laboratory.
        /// </summary>
        public List<LevelPack> LoadProgressForLabUnlocking()
        {
            var totalLevelPacks = new List<LevelPack>();
            totalLevelPacks.Add(LoadProgress("City"));
            totalLevelPacks.Add(LoadProgress("Factory"));
            return totalLevelPacks;
        }

        /// <summary>
        /// Any exception from the load is treated like a missing file. Creating defaults also
        /// rewrites the gc file with zero progress on iPhone, so one unreadable pack file resets
        /// achievement progress as well.
        /// </summary>
        public LevelPack LoadProgress(string levelPackName)
        {
            LevelPack levelPack;
            try
            {
                levelPack = ProgressSerializer.Load<LevelPack>(GetPath(levelPackName));
            }
            catch (Exception)
            {
                levelPack = null;
            }

            if (levelPack == null)
            {
                CreateDefaultGameCenterAchievements();
                levelPack = CreateDefaultProgress(levelPackName);
            }
            
            return levelPack;
        }

        /// <summary>
        /// Unlike LoadProgress, this method has no fallback, so the pack file should already exist.
        /// Enum values are compared by their underlying order, so replaying a level with a
        /// lower-ranked status keeps the better one. The next level is unlocked even when nothing
        /// improved.
        /// </summary>
        public LevelPack SaveProgress(string levelPackName, int levelIndex, LevelAchievement levelAchievement)
        {
            Debug.Log("===== " + levelPackName + "  " + levelIndex + " " + levelAchievement.completionStatus);
            var pack = ProgressSerializer.Load<LevelPack>(GetPath(levelPackName));
            var oldStatus = pack.levels[levelIndex].levelAchievement.completionStatus;
            if (oldStatus < levelAchievement.completionStatus)
            {
                Debug.Log("============CHANGE!===========");
                pack.levels[levelIndex].levelAchievement = levelAchievement;
            }
            UnlockNextLevel(levelIndex, pack);
            PlayerPrefsStorage.SaveNumberCollectedStarsForPack(levelPackName, pack.StarCount);
            ProgressSerializer.Save(GetPath(levelPackName), pack);
            return pack;
        }

        /// <summary>
        /// Ids and progress are written as two parallel lists that match by index, and
        /// LoadGameCenterProgress depends on that pairing.
        /// </summary>
        public void SaveGameCenterProgress(List<MobileReward> rewards)
        {
            var achievements = new GameCenterAchievementsHolder
            {
                achievementIds = new List<string>(),
                achievementProgress = new List<float>()
            };

            foreach (var reward in rewards)
            {
                achievements.achievementIds.Add(reward.Id);
                achievements.achievementProgress.Add(reward.CalculatePercentageProgress());
            }
            ProgressSerializer.Save(GetPath(GameCenterFileName), achievements);
        }

        public Dictionary<string, float> LoadGameCenterProgress()
        {
            var achievementIdToProgressMap = new Dictionary<string, float>();
            var achievements = ProgressSerializer.Load<GameCenterAchievementsHolder>(GetPath(GameCenterFileName));
            for (int i = 0; i < achievements.achievementIds.Count; i++)
            {
                // If an id appears twice, the progress from its last occurrence is kept.
                achievementIdToProgressMap[achievements.achievementIds[i]] = achievements.achievementProgress[i];
            }
            return achievementIdToProgressMap;
        }

        private void UnlockNextLevel(int levelIndex, LevelPack pack)
        {
            if (IsLastLevel(levelIndex, pack))
            {
                return;
            }
            var nextLevel = pack.levels[levelIndex + 1];
            // Only a Locked level changes, so a level that was already completed keeps its status.
            if (nextLevel.levelAchievement.completionStatus == AchievementUtils.LevelCompletionStatus.Locked)
            {
                nextLevel.levelAchievement = LevelAchievementUnlocked;
            }
           
        }

        private LevelPack CreateDefaultProgress(string levelPackName)
        {
            Debug.Log("Creating default proress.");
            var levelPack = new LevelPack();
            levelPack.levelPackName = levelPackName;
            levelPack.levels.Add(new Level(0, LevelAchievementUnlocked));

            // Level 0 is already added as unlocked, so with NumberOfLevels 3, for example, levels
            // 1 and 2 are added as locked.
            for (int i = 1; i < levelPack.NumberOfLevels; i++)
            {
                levelPack.levels.Add(new Level(i, LevelAchievementLocked));
            }

            ProgressSerializer.Save(GetPath(levelPackName), levelPack);
            return levelPack;
        }

        private void CreateDefaultGameCenterAchievements()
        {
            // On other platforms nothing is written here, so gc.xml exists there only after
            // SaveGameCenterProgress has run.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                var achievements = new GameCenterAchievementsHolder
                {
                    achievementIds = new List<string>(),
                    achievementProgress = new List<float>()
                };


                foreach (var achievementId in MoblieAchievementUtils.AchievementIds)
                {
                    achievements.achievementIds.Add(achievementId);
                    achievements.achievementProgress.Add(0.0F);
                }

                ProgressSerializer.Save(GetPath(GameCenterFileName), achievements);
            }
        }

        private string GetPath(string fileName)
        {
            return Path.Combine(PersistentDataPath, string.Format("{0}.xml", fileName));
        }

        private static bool IsLastLevel(int levelIndex, LevelPack pack)
        {
            // With 30 levels the last index is 29, and UnlockNextLevel uses this check so it never
            // reads past the end.
            return levelIndex == pack.NumberOfLevels - 1;
        }
    }

    public static class UnlockLevelUtils
    {
        public const int NumberOfStarsToUnlockLabPack = 300;
        
        /// <summary>
        /// Once the lab is unlocked, the stored total stops being updated.
        /// </summary>
        public static void UpdateCollectedStarsToUnlockLab()
        {
            if (!IsLabUnlocked())
            {
                var levelPackProgress = new ProgressStorageManager().LoadProgressForLabUnlocking();
                var collected = CountAchievementUtils.CalcTotalStarsCollected(levelPackProgress);
                PlayerPrefsStorage.SaveNumberOfStarsCollectedToUnlockLab(collected);
            }
        }

        public static bool IsLabUnlocked()
        {
            // The comparison includes the limit, so exactly 300 stars unlocks the lab.
            return PlayerPrefsStorage.GetTotalStarsCollectedToUnlockLab() >= NumberOfStarsToUnlockLabPack;
        }
    }

}
