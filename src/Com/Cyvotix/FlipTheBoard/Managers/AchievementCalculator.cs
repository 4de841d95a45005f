/*
 * Rates a finished level by trying strategies from best to worst and keeping the first one that
 * returns a result. If none matches, the rating is NoStars. For example, with a perfect move count
 * of 10, 12 moves and a time over the limit, Perfect and AllStars fail and TwoStars matches, since
 * 12 <= 10 + 2.
 */
using Com.Cyvotix.FlipTheBoard.Managers.AchievementStrategies;
using Com.Cyvotix.FlipTheBoard.Model;
using UnityEngine;
using System.Collections.Generic;

namespace Com.Cyvotix.FlipTheBoard.Managers
{
    public class AchievementCalculator
    {
        public LevelAchievement CalculateLevelAchievement(float perfectTimeLimit, float currentPlayDuration, int perfectCountMoves, int currentCountMoves)
        {
            // The list order sets the priority, so a looser rule placed earlier would hide the
            // stricter ratings after it.
            var strategies = new List<AbstractStrategy>();
            
            strategies.Add( new PerfectStrategy(perfectTimeLimit, currentPlayDuration));
            strategies.Add(new AllStarsStrategy(perfectTimeLimit, currentPlayDuration));
            strategies.Add(new TwoStarsStrategy(perfectTimeLimit, currentPlayDuration));
            strategies.Add(new OneStarStrategy(perfectTimeLimit, currentPlayDuration));

            LevelAchievement result = null;
            foreach (var strategy in strategies)
            {
                result = strategy.CalculateAchievement(perfectCountMoves, currentCountMoves);
                if (result != null)
                {
                    break;   
                }
            }

            if (result == null)
            {
                result = new LevelAchievement(AchievementUtils.LevelCompletionStatus.NoStars);    
            }

            return result;
        }
    }
}
