/*
 * Shared base for the star-rating rules. It holds the level's time limit and the play duration,
 * and each subclass checks the move counts. A strategy returns a rating when its rule holds and
 * null otherwise, because _result is never set in that case.
 */
using Com.Cyvotix.FlipTheBoard.Model;

namespace Com.Cyvotix.FlipTheBoard.Managers.AchievementStrategies
{
    public abstract class AbstractStrategy
    {
        private float _perfectTimeLimit;
        private float _currentPlayDuration;

        protected LevelAchievement _result;

        protected AbstractStrategy(float perfectTimeLimit, float currentPlayDuration)
        {
            _perfectTimeLimit = perfectTimeLimit;
            _currentPlayDuration = currentPlayDuration;
        }

        /// <summary>
        /// The comparison is strict, so finishing at exactly the limit, such as 30 seconds against
        /// 30, doesn't count as in time.
        /// </summary>
        protected bool IsCompleteInTime()
        {
            return _currentPlayDuration < _perfectTimeLimit;
        }

        public abstract LevelAchievement CalculateAchievement(int perfectCountMoves, int currentCountMoves);
    }
}
