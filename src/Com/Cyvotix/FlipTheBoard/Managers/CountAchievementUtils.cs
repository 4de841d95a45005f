/*
 * Adds up the star counts and wrench counts over all level packs to get the player's totals. An
 * empty list gives 0, and a null list throws when the loop starts.
 */
using Com.Cyvotix.FlipTheBoard.Model;
using System.Collections.Generic;

namespace Com.Cyvotix.FlipTheBoard.Managers
{
    public static class CountAchievementUtils
    {
        public static int CalcTotalStarsCollected(List<LevelPack> levelPacks)
        {
            int result = 0;

            foreach (var pack in levelPacks)
            {
                result = result + pack.StarCount;
            }

            return result;
        }

        public static int CalcTotalWrenchesCollected(List<LevelPack> levelPacks)
        {
            int result = 0;

            foreach (var pack in levelPacks)
            {
                result = result + pack.WrenchCount;
            }

            return result;
        }
    }
}
