/*
 * Rates Perfect only when the level is finished strictly under the time limit and in no more moves
 * than the perfect count. It is the first strategy the calculator tries.
 */
using Com.Cyvotix.FlipTheBoard.Model;

namespace Com.Cyvotix.FlipTheBoard.Managers.AchievementStrategies
{
    public class PerfectStrategy : AbstractStrategy
    {
        public PerfectStrategy(float perfectTimeLimit, float currentPlayDuration) : base(perfectTimeLimit, currentPlayDuration)
        {
        }

        public override LevelAchievement CalculateAchievement(int perfectCountMoves, int currentCountMoves)
        {
            if (IsCompleteInTime() && (currentCountMoves <= perfectCountMoves))
            {
                _result = new LevelAchievement(AchievementUtils.LevelCompletionStatus.Perfect);
            }
            return _result;
        }
    }
}
