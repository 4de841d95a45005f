/*
 * Declares a serializable pair of lists: string achievement ids and float progress values.
 */
using System.Collections.Generic;

namespace Com.Cyvotix.FlipTheBoard.PersistantStorage
{
    [System.Serializable]
    public class GameCenterAchievementsHolder
    {
        public List<string> achievementIds;
        public List<float> achievementProgress;
    }
}
