/*
 * Holds one reward's target count and collected count. It reports progress as a percentage, which
 * is capped at 100 once the collected count reaches the target. The completion check runs before
 * the division, so a zero target counts as complete and is never used as a divisor.
 */
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.Integration
{
    public class MobileReward
    {

        private readonly string _id;
        private readonly int _itemsToGetRewardCount;

        private readonly int _currentItemsCollectedAmount;
      
        public MobileReward(string id, int countToGetReward, int amountOfItemsCollected)
        {
            this._id = id;
            this._itemsToGetRewardCount = countToGetReward;
            this._currentItemsCollectedAmount = amountOfItemsCollected;
        }

        public int Progress
        {
            get { return _currentItemsCollectedAmount; }
        }

        public string Id
        {
            get { return this._id; }
        }

        public float CalculatePercentageProgress()
        {
            if (IsComplete())
            {
                return MoblieAchievementUtils.AchievementCompletePercent;
            }

            // For example, 3 collected of 4 gives 0.75 * 100 = 75. The float casts stop integer
            // division from turning this into 0.
            var collectedFraction = ((float) _currentItemsCollectedAmount / (float) _itemsToGetRewardCount);
            return collectedFraction * 100;
        }

        public bool IsComplete()
        {
            return _currentItemsCollectedAmount >= _itemsToGetRewardCount;
        }
    }
}
