/*
 * Rates TwoStars when the moves are at most 20% over the perfect count, with no time check.
 */
using Com.Cyvotix.FlipTheBoard.Model;

namespace Com.Cyvotix.FlipTheBoard.Managers.AchievementStrategies
{
    public class TwoStarsStrategy : AbstractStrategy
    {
        private const float percentCoef = 0.2f;

        public TwoStarsStrategy(float perfectTimeLimit, float currentPlayDuration) : base(perfectTimeLimit, currentPlayDuration)
        {
        }

        public override LevelAchievement CalculateAchievement(int perfectCountMoves, int currentCountMoves)
        {
            // The bound is compared as a float: a perfect count of 10 allows 12 moves, and 11
            // allows 13.2, so 13 moves pass.
            if(currentCountMoves <=  perfectCountMoves + perfectCountMoves*percentCoef)
            {
                _result = new LevelAchievement(AchievementUtils.LevelCompletionStatus.TwoStars);
            }
           
            return _result;
        }
    }
}
