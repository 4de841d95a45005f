/*
 * Rates OneStar when the moves are at most 30% over the perfect count, and otherwise returns null,
 * which makes the calculator fall back to NoStars.
 */
using Com.Cyvotix.FlipTheBoard.Model;

namespace Com.Cyvotix.FlipTheBoard.Managers.AchievementStrategies
{
    public class OneStarStrategy : AbstractStrategy
    {
        private const float percentCoef = 0.3f;

        public OneStarStrategy(float perfectTimeLimit, float currentPlayDuration) : base(perfectTimeLimit, currentPlayDuration)
        {
        }

        public override LevelAchievement CalculateAchievement(int perfectCountMoves, int currentCountMoves)
        {
            // The bound is compared as a float, so a perfect count of 10 allows up to 13 moves,
            // and 11 allows 14.3, which means 14 moves.
            if (currentCountMoves <= perfectCountMoves + perfectCountMoves*percentCoef)
            {
                _result = new LevelAchievement(AchievementUtils.LevelCompletionStatus.OneStar);
            }

            return _result;
        }
    }
}
