/*
 * Rates AllStars when the moves are at most the perfect count, with no time check. The calculator
 * tries it after Perfect, so the time check is what separates the two.
 */
using Com.Cyvotix.FlipTheBoard.Model;

namespace Com.Cyvotix.FlipTheBoard.Managers.AchievementStrategies
{
    public class AllStarsStrategy : AbstractStrategy
    {
        public AllStarsStrategy(float perfectTimeLimit, float currentPlayDuration) : base(perfectTimeLimit, currentPlayDuration)
        {
        }

        public override LevelAchievement CalculateAchievement(int perfectCountMoves, int currentCountMoves)
        {
            if (currentCountMoves <= perfectCountMoves)
            {
                _result = new LevelAchievement(AchievementUtils.LevelCompletionStatus.AllStars);
            }

            return _result;
        }
    }
}
