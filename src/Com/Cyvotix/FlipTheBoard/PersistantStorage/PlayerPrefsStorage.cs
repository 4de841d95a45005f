/*
 * Reads and writes player progress, settings and ad timing as integers in Unity's PlayerPrefs,
 * using 1 for true and 0 for false. PlayerPrefs.GetInt returns 0 for a missing key, so flags read
 * only through GetInt start out false and counts start at zero. Sound and music instead become
 * enabled by writing the key on first read. Per-pack values use keys formed by appending a fixed
 * suffix to the pack name. Only the first-play and tutorial setters call PlayerPrefs.Save; the
 * other writes rely on Unity writing PlayerPrefs to disk later, such as on application quit.
 */
using System;
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.PersistantStorage
{
    public static class PlayerPrefsStorage
    {
        #region default keys for saving player prefs
        #region default save settings
        private const string IsTutorialComplete = "IsTutorialComplete";
        private const string AlreadyPlayed = "AlreadyPlayed";
        private const string NumberOfStarsCollectedToUnlockLab = "NumberOfStarsCollectedToUnlockLab";
        private const string IsAdsShowingValid = "IsAdsShowingValid";
        private const string ShowAdsCounter = "ShowAdsCounter";
        private const string LastDayPingedTime2Play = "PingTime2Play";
        #endregion
        
        #region player preferences
        private const string SoundEnabled = "SoundEnabled";
        private const string MusicEnabled = "MusicEnabled";
        #endregion

        #region level Pack save variables
        private const string CollectedStarCount = "CollectedStarCount";
        private const string BeginStoryShown = "BeginStoryShown";
        private const string EndStoryShown = "EndStoryShown";
        private const string LastLevelPlayedIndex = "LastLevelPlayedIndex";
        #endregion
        #endregion

        #region player save constants
        /// <summary>
        /// Any stored value other than 1 reads back as false.
        /// </summary>
        private const int StorageTrue = 1;
        private const int StorageFalse = 0;
        /// <summary>
        /// Number of IsCounterValidToShowAds calls, counted from a missing key, that it takes to
        /// get one true result.
        /// </summary>
        private const int TimeToShowAdsOn = 5;
        #endregion


        #region default Save data for first time playing the game
        /// <summary>
        /// Returns true until MarkAlreadyPlayedGame runs, because a missing key reads as 0.
        /// </summary>
        public static bool IsUserPlayingFirstTime()
        {
            var alreadyPlayed = PlayerPrefs.GetInt(AlreadyPlayed) == StorageTrue;
            return !alreadyPlayed;
        }

        public static void MarkAlreadyPlayedGame()
        {
            PlayerPrefs.SetInt(AlreadyPlayed, StorageTrue);
            PlayerPrefs.Save();
        }

        public static bool IsTutorialAlreadyCompleted()
        {
            var tutorialCompletedStorage = PlayerPrefs.GetInt(IsTutorialComplete);
            return tutorialCompletedStorage == StorageTrue;
        }

        public static void MarkTutorialAsCompleted()
        {
            PlayerPrefs.SetInt(IsTutorialComplete, StorageTrue);
            PlayerPrefs.Save();
        }
        #endregion

        #region Player preference functions
        #region Sound enable/disable
        /// <summary>
        /// On the first call the key is written as true, so sound defaults to on. IsMusicEnabled
        /// follows the same rule for music.
        /// </summary>
        public static bool IsSoundEnabled()
        {
            if (!PlayerPrefs.HasKey(SoundEnabled))
            {
                SetSoundStatus(true);
            }

            var soundStatus = PlayerPrefs.GetInt(SoundEnabled);
            var enabled = soundStatus == StorageTrue;
            return enabled;
        }

        public static void SetSoundStatus(bool enabled)
        {
            var storageValue = enabled ? StorageTrue : StorageFalse;
            PlayerPrefs.SetInt(SoundEnabled, storageValue);
        }
        #endregion

        #region Music enable/disable
        public static bool IsMusicEnabled()
        {
            if (!PlayerPrefs.HasKey(MusicEnabled))
            {
                SetMusicStatus(true);
            }

            var musicStatus = PlayerPrefs.GetInt(MusicEnabled);
            var enabled = musicStatus == StorageTrue;
            return enabled;
        }

        public static void SetMusicStatus(bool enabled)
        {
            var storageValue = enabled ? StorageTrue : StorageFalse;
            PlayerPrefs.SetInt(MusicEnabled, storageValue);
        }
        #endregion
        #endregion

        #region Functions related to showing or not showing ads
        public static void MarkShowingAdsAsValid()
        {
            Debug.Log("MarkShowingAdsAsValid()");
            PlayerPrefs.SetInt(IsAdsShowingValid, StorageTrue);
        }
        
        public static bool IsMarkedValidToShowAds()
        {
            var storageValue = PlayerPrefs.GetInt(IsAdsShowingValid);
            var isMarkedValid = storageValue == StorageTrue;
            Debug.Log("IsMarkedValidToShowAds() " + isMarkedValid);
            return isMarkedValid;
        }

        /// <summary>
        /// Each call increments and stores the counter, so it counts calls rather than only
        /// checking a state. From a missing key, calls one to four read 1 to 4 and return false.
        /// The fifth reads 5, returns true and deletes the key, so the sixth starts again at 1.
        /// </summary>
        public static bool IsCounterValidToShowAds()
        {
            var counterValue = PlayerPrefs.GetInt(ShowAdsCounter);
            PlayerPrefs.SetInt(ShowAdsCounter, ++counterValue);
            Debug.Log("Ads Counter: " + counterValue);
            if (counterValue == TimeToShowAdsOn)
            {
                PlayerPrefs.DeleteKey(ShowAdsCounter);
                return true;
            }
            return false;
        }

        public static void SetLastDayPinged(int today)
        {
            PlayerPrefs.SetInt(LastDayPingedTime2Play, today);
        }

        /// <summary>
        /// Compares against today as a whole count of OLE Automation days,
        /// (int)DateTime.Today.ToOADate(), so SetLastDayPinged must be given a value computed the
        /// same way for a match. A missing key reads 0, which no current date yields.
        /// </summary>
        public static bool AlreadyPingedToday()
        {
            var lastDayPinged = PlayerPrefs.GetInt(LastDayPingedTime2Play);
            Debug.Log("Already pinged today? : " + (lastDayPinged == (int)DateTime.Today.ToOADate()));
            return lastDayPinged == (int)DateTime.Today.ToOADate();
        }
        #endregion

        #region Unlocking Laboratory
        public static void SaveNumberOfStarsCollectedToUnlockLab(int totalStarsCollected)
        {
            PlayerPrefs.SetInt(NumberOfStarsCollectedToUnlockLab, totalStarsCollected);
        }

        public static int GetTotalStarsCollectedToUnlockLab()
        {
            return PlayerPrefs.GetInt(NumberOfStarsCollectedToUnlockLab);
        }
        #endregion

        #region Level packs player progress
        public static void SaveNumberCollectedStarsForPack(string levelPackName, int collectedStars)
        {
            PlayerPrefs.SetInt(GetNameCollectedStarsForPack(levelPackName), collectedStars);
        }

        public static int GetNumberCollectedStarsForPack(string levelPackName)
        {
            return PlayerPrefs.GetInt(GetNameCollectedStarsForPack(levelPackName));
        }

        public static bool WasBeginStoryShown(string packName)
        {
            // Tests only whether the key exists, not its value, so any stored value counts as
            // shown until ResetProgress deletes the key. The key is built inline in the same form
            // as GetNameBeginStoryShown.
            return PlayerPrefs.HasKey(packName + BeginStoryShown);
        }

        public static bool WasEndStoryShown(string packName)
        {
            return PlayerPrefs.HasKey(packName + EndStoryShown);
        }

        public static void MarkBeginStoryAsShown(string packName)
        {
            PlayerPrefs.SetInt(GetNameBeginStoryShown(packName), StorageTrue);
        }

        public static void MarkEndStoryAsShown(string packName)
        {
            PlayerPrefs.SetInt(GetNameEndStoryShown(packName), StorageTrue);
        }

        public static void SaveLastLevelPlayedIndex(string packName, int index)
        {
            PlayerPrefs.SetInt(GetNameLastLevelPlayedIndex(packName), index);
        }

        public static int GetLastLevelPlayedIndex(string packName)
        {
            return PlayerPrefs.GetInt(GetNameLastLevelPlayedIndex(packName));
        }
        #endregion

        /// <summary>
        /// Clears the tutorial, first-play, ad and lab-unlock keys plus all per-pack keys. Sound,
        /// music and the last ping day stay, and nothing is saved to disk here.
        /// </summary>
        public static void ResetProgress()
        {
            ResetProgressForPacks();
            PlayerPrefs.DeleteKey(IsTutorialComplete);
            PlayerPrefs.DeleteKey(AlreadyPlayed);
            PlayerPrefs.DeleteKey(IsAdsShowingValid);
            PlayerPrefs.DeleteKey(ShowAdsCounter);
            PlayerPrefs.DeleteKey(NumberOfStarsCollectedToUnlockLab);
        }

        /// <summary>
        /// Only names returned by LevelPackNames are cleared, so per-pack keys stored under any
        /// other pack name survive a reset.
        /// </summary>
        private static void ResetProgressForPacks()
        {
            var packNames = LevelPackNames.GetAllPackNames();

            foreach (var packName in packNames)
            {
                PlayerPrefs.DeleteKey(GetNameCollectedStarsForPack(packName));
                PlayerPrefs.DeleteKey(GetNameBeginStoryShown(packName));
                PlayerPrefs.DeleteKey(GetNameEndStoryShown(packName));
                PlayerPrefs.DeleteKey(GetNameLastLevelPlayedIndex(packName));
            }
        }

        /// <summary>
        /// For example, pack "City" gives the key "CityCollectedStarCount". The other GetName
        /// helpers append their own suffix the same way.
        /// </summary>
        private static string GetNameCollectedStarsForPack(string levelPackName)
        {
            return levelPackName + CollectedStarCount;
        }

        private static string GetNameBeginStoryShown(string levelPackName)
        {
            return levelPackName + BeginStoryShown;
        }

        private static string GetNameEndStoryShown(string levelPackName)
        {
            return levelPackName + EndStoryShown;
        }

        private static string GetNameLastLevelPlayedIndex(string levelPackName)
        {
            return levelPackName + LastLevelPlayedIndex;
        }
    }
}
