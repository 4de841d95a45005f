/*
 * Turns a zero-based level index into the 1 to 16 number shown on its page.
 */
using static Com.Cyvotix.FlipTheBoard.Model.AchievementUtils;

namespace Com.Cyvotix.FlipTheBoard.UI
{
	public static class UIUtils
	{
		public static int CalculateDisplayedLevelNumber(int levelIndex)
		{
			// Iterates from 1 to LevelPackGridConstructor.LevelTilesPerScreen
			int result = 0;
			int levelNumber = levelIndex + 1;

			// Index 15 gives 16 % 16 = 0, mapped to 16; index 16 gives 17 % 16 = 1.
			result = levelNumber % LevelPackGridConstructor.LevelTilesPerScreen;
			if (result == 0)
			{
				result = LevelPackGridConstructor.LevelTilesPerScreen;
			}
			return result;
		}
	}
}
