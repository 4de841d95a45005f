/*
 * Tracks the current level's elapsed time, move count and connected pairs, and pushes each change
 * to the UI. StartTrackingProgress starts the stopwatch. Update copies the elapsed time every
 * frame while a level is playing. GetLevelAchievement stops the stopwatch and rates the level with
 * the level's perfect time and its free-tile count as the perfect move count. Reset zeroes
 * everything before the next level. Init must run before any timer call, because it creates the
 * stopwatch.
 */
using Com.Cyvotix.FlipTheBoard.Model;
using UnityEngine;
using System.Diagnostics;
using Com.Cyvotix.Framework;
using Debug = UnityEngine.Debug;

namespace Com.Cyvotix.FlipTheBoard.Managers
{
    public class AchievementManager : MonoSingleton<AchievementManager>
    {
        public override void Init()
        {
            _timer = new Stopwatch();

            Debug.Log("AchievementManager inited.");
        }

        private const float perfectTimeLimit = 30f;

        private float _currentPlayDuration;
        private int _currentMoveCount = 0;

        private int _numberOfPairsMax = 0;
        private int _numberOfPairsCurrent = 0;

        private Stopwatch _timer;

        public AudioClip moveClip;

        void Update()
        {
            if (GameManager.Instance.IsPlayingLevel)
            {
                // This copy is the only place the duration is refreshed, so the rating uses the
                // value from the last frame in which a level was playing.
                _currentPlayDuration = (float) _timer.Elapsed.TotalSeconds;

                float remainingSeconds = GameManager.Instance.CurrentGameLevel.PerfectTimeToCompleteInSeconds - _currentPlayDuration;

                // The countdown is clamped at zero. For example, a perfect time of 30 and 34.5
                // seconds elapsed shows 0, not -4.5.
                if (remainingSeconds < 0)
                {
                    remainingSeconds = 0;
                }

                UIManager.Instance.UpdateLevelTimer(remainingSeconds);
            }
        }


        public void StartTrackingProgress()
        {
            // Without a Reset in between, a stopped stopwatch resumes from its old elapsed time
            // instead of starting again from zero.
            _timer.Start();

            UpdatePairsCount();
        }

        public LevelAchievement GetLevelAchievement()
        {
            StopTrackingProgress();
            var achievement = CalculateLevelAchievement();

            Debug.Log("Achievement: " + achievement.completionStatus);

            return achievement;
        }

        private LevelAchievement CalculateLevelAchievement()
        {
            var calc = new AchievementCalculator();
          
            var perfectTime = GameManager.Instance.CurrentGameLevel.PerfectTimeToCompleteInSeconds;
            var perfectMoveCount = GameManager.Instance.CurrentGameLevel.FreeTileCount;
            Debug.Log("CalculateLevelAchievement() : perfectTime: " + perfectTime + ", current time: " + _currentPlayDuration);

            Debug.Log("CalculateLevelAchievement() : perfectMoveCount: " + perfectMoveCount + ", currentMoveCount: " + _currentMoveCount);

            return calc.CalculateLevelAchievement(perfectTime, _currentPlayDuration, perfectMoveCount,
                _currentMoveCount);
        }

        void StopTrackingProgress()
        {
            _timer.Stop();
        }

        public void UpdatePairsCount()
        {
            _numberOfPairsCurrent = ManagerUtils.GetNumberOfCompletePairs();
            // Hydrants pair up, and integer division drops an odd one, so 7 hydrants give 3 pairs.
            _numberOfPairsMax = GameManager.Instance.CurrentGameLevel.HydrantCount/2;

            UIManager.Instance.UpdatePairLabel(_numberOfPairsMax, _numberOfPairsCurrent);
        }

        public void IncrementMoveCount()
        {
            SoundManager.Instance.Play(moveClip);
            _currentMoveCount++;
            UIManager.Instance.UpdateMoveCountLabel(_currentMoveCount);
            Debug.Log("IncrementMoveCount");
        }

        /// <summary>
        /// This compares the cached counts, so UpdatePairsCount must run after each board change
        /// for the answer to be current.
        /// </summary>
        public bool AreAllHydrantsConnected()
        {
            return _numberOfPairsCurrent == _numberOfPairsMax;
        }

        public void Reset()
        {
            ResetTiming();
            ResetMoveCount();
            ResetPairsCount();
        }

        private void ResetTiming()
        {
            _currentPlayDuration = 0;

            // Stopwatch.Reset stops the timer and sets its elapsed time to zero.
            _timer.Reset();
        }

        private void ResetMoveCount()
        {
            _currentMoveCount = 0;
            UIManager.Instance.UpdateMoveCountLabel(_currentMoveCount);
        }

        void ResetPairsCount()
        {
            _numberOfPairsMax = 0;
            _numberOfPairsCurrent = 0;
        }
    }
}
