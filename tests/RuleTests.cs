// The rules the jobs rest on, through the game's own classes.
using System;
using System.IO;
using System.Linq;
using Com.Cyvotix.FlipTheBoard.InputHandlers;
using Com.Cyvotix.FlipTheBoard.Integration;
using Com.Cyvotix.FlipTheBoard.Managers;
using Com.Cyvotix.FlipTheBoard.Model;
using Com.Cyvotix.FlipTheBoard.Moves;
using Com.Cyvotix.FlipTheBoard.PersistantStorage;
using Com.Cyvotix.FlipTheBoard.UI;
using Com.Cyvotix.FlipTheBoard.Utilities;
using UnityEngine;
using Xunit;
using Status = Com.Cyvotix.FlipTheBoard.Model.AchievementUtils.LevelCompletionStatus;

/// <summary>
/// Checks the game's rules by driving its own classes: star ratings, move validation, input gating,
/// pathfinding, hydrant pairing, rear-face layout, saved progress, unlock and ad counters,
/// leaderboard score and reward progress. Most tests first call Start from GameTest, and the board
/// tests go through CityLevel, which loads a City level before acting. Board elements are fetched
/// by face letter and id, such as "f0" for front id 0 or "r4" for rear id 4. Command strings passed
/// to Do change the board before the check.
/// </summary>
public class RuleTests : GameTest
{
	/// <summary>
	/// Time must be strictly under the limit for Perfect, since 30 at a limit of 30 gives AllStars.
	/// With 10 perfect moves, 12 moves (20% over) keeps TwoStars, 13 (30% over) drops to OneStar
	/// and 14 gives NoStars.
	/// </summary>
	[Theory]
	[InlineData(30f, 29.9f, 10, 10, Status.Perfect)]
	[InlineData(30f, 30f, 10, 10, Status.AllStars)]
	[InlineData(30f, 10f, 10, 12, Status.TwoStars)]
	[InlineData(30f, 10f, 10, 13, Status.OneStar)]
	[InlineData(30f, 10f, 10, 14, Status.NoStars)]
	public void Rating_TimeLimitIsStrictAndMovesMayRun20Or30PercentOver(float limit, float time, int perfectMoves, int moves, Status expected)
	{
		Assert.Equal(expected, new AchievementCalculator().CalculateLevelAchievement(limit, time, perfectMoves, moves).completionStatus);
	}

	// City level 2 (index 1): front C Y e / e o e / e e C, rear # Y e / e o e / e e e (by id).
	private void CityLevel(int index)
	{
		Start();
		Played();
		GameManager.Instance.LoadLevel(index);
		Player.Run(0.5f);
	}

	/// <summary>
	/// An empty first argument checks the board as loaded. By the layout above, f0 holds C, f2 is
	/// e, f4 is o and r0 is #. After a drag from f0 onto f3, f3 becomes a valid start. After a drag
	/// from f1 to f4, the rear element r4 behind f4 is also a valid start.
	/// </summary>
	[Theory]
	[InlineData("", "f0", true)]
	[InlineData("", "f2", false)]
	[InlineData("", "f4", false)]
	[InlineData("", "r0", false)]
	[InlineData("drag f0 f3", "f3", true)]
	[InlineData("drag f1 f2 f5 f4", "r4", true)]
	public void MoveStart_OnlyFromHydrantsOrColouredTilesAndHoles(string before, string element, bool valid)
	{
		CityLevel(1);
		Do(before);
		Assert.Equal(valid, new GameMoveValidator().IsInitialMoveValid(El(element)));
	}

	// The move's last element is where the commands before leave it.
	[Theory]
	[InlineData("drag f0", "f3", true)]
	[InlineData("swipe -400,drag r1", "r0", false)]
	[InlineData("drag f0", "f2", false)]
	[InlineData("drag f0", "f0", false)]
	[InlineData("drag f0", "f1", false)]
	[InlineData("drag f1 f2 f5 f4,drag f0 f3", "f4", true)]
	public void MoveStep_RefusesObstaclesFarTilesItselfAndOtherColoursButNotHoles(string before, string next, bool valid)
	{
		CityLevel(1);
		// Commas separate several commands, so one argument can set up a longer history.
		Do(before.Split(','));
		// After "drag f0", the neighbour f3 is accepted. The distant f2, f0 itself and the Y at f1
		// are refused. After both drags in the last case, stepping onto f4 is accepted.
		Assert.Equal(valid, new GameMoveValidator().IsSubsequentMoveValid(El(next)));
	}

	[Fact]
	public void Input_AllowedOnlyWhilePlayingWithNoStoryOpen()
	{
		Start();
		Played();
		InputValidator input = InputValidator.Instance;
		Assert.False(input.IsConnectionInputAllowed() || input.IsRotationSwipeAllowed());
		// Opening a level alone does not enable input; it stays off until ButtonOk is clicked.
		Do("click ButtonPlay", "click PackFactory", "click LevelTile 1");
		Assert.False(input.IsConnectionInputAllowed() || input.IsRotationSwipeAllowed());
		Do("click ButtonOk");
		Assert.True(input.IsConnectionInputAllowed() && input.IsRotationSwipeAllowed());
		// Going back to the pack grid turns both kinds of input off again.
		Do("click ButtonBackToCurrentLevelPackGrid");
		Assert.False(input.IsConnectionInputAllowed() || input.IsRotationSwipeAllowed());
	}

	// City level 6 (index 5): front G e # / o e e / e e e, rear # e R / o R G / e e e (by id).
	[Theory]
	[InlineData("f", 1, 5, "4 5")]
	[InlineData("f", 0, 6, "1 4 7 6")]
	[InlineData("r", 6, 8, "7 8")]
	[InlineData("r", 1, 6, "")]
	public void Pathfinding_GoesAroundObstaclesHolesAndHydrants(string side, int from, int to, string path)
	{
		CityLevel(5);
		// The expected path leaves out the start id and ends with the target id.
		var found = PathFinder.Instance.FindShortestPath(from, to, side == "f" ? BoardSides.Front : BoardSides.Rear);
		// For the front face going from 0 to 6, f3 is o, so the route runs 1, 4, 7, 6. On the rear
		// face, r1's neighbours r0, r2 and r4 are # or R, so the result is empty.
		Assert.Equal(path, string.Join(" ", found.Select(e => e.id)));
		Assert.All(found, e => Assert.Equal(side == "r", e.IsRear()));
	}

	[Fact]
	public void Hydrants_PairWithTheOtherOfTheirColourOnEitherFace()
	{
		CityLevel(1);
		// The pairing is checked in both directions, so each hydrant points to the other one.
		Assert.Same(El("r1"), El("f1").pairedHydrant);
		Assert.Same(El("f1"), El("r1").pairedHydrant);
	}

	[Fact]
	public void RearFace_IsReadMirroredSoRearIdSitsBehindFrontId()
	{
		GameLevelModel level = GameLevelReader.ReadGameLevelModel("City/level_1");
		// Rear row 0 holds ids 2, 1, 0 from left to right, while front row 0 holds 0, 1, 2.
		Assert.Equal(new[] { 2, 1, 0 }, Enumerable.Range(0, 3).Select(c => level.RearElements[0, c].Id));
		Assert.True(level.RearElements[0, 2].IsObstacle);
		Assert.Equal(BubbleColors.Yellow, level.RearElements[0, 1].Color);
		Assert.Equal(new[] { 0, 1, 2 }, Enumerable.Range(0, 3).Select(c => level.FrontElements[0, c].Id));
		CityLevel(1);
		for (int id = 0; id < 9; id++)
		{
			Vector3 front = El("f" + id).transform.position, rear = El("r" + id).transform.position;
			// Only x and y are compared, to three decimals, so the two faces may differ in depth.
			Assert.Equal(front.x, rear.x, 3);
			Assert.Equal(front.y, rear.y, 3);
		}
	}

	[Fact]
	public void Progress_SavesEncryptedKeepsTheBestAndUnlocksTheNext()
	{
		Start();
		var storage = new ProgressStorageManager();
		LevelPack fresh = storage.LoadProgress("Factory");
		Assert.Equal(64, fresh.levels.Count);
		Assert.Equal(new[] { Status.Unlocked, Status.Locked }, fresh.levels.Take(2).Select(l => l.levelAchievement.completionStatus));
		storage.SaveProgress("Factory", 0, new LevelAchievement(Status.TwoStars));
		// A worse result saved later must not replace the earlier TwoStars.
		storage.SaveProgress("Factory", 0, new LevelAchievement(Status.OneStar));
		storage.SaveProgress("Factory", 63, new LevelAchievement(Status.NoStars));
		LevelPack saved = new ProgressStorageManager().LoadProgress("Factory");
		Assert.Equal(new[] { Status.TwoStars, Status.Unlocked, Status.Locked }, saved.levels.Take(3).Select(l => l.levelAchievement.completionStatus));
		Assert.Equal(Status.NoStars, saved.levels[63].levelAchievement.completionStatus);
		// Two stars come from level 0 alone, and CompletedLevelsCount is 1 although NoStars was
		// saved for level 63.
		Assert.Equal(2, saved.StarCount);
		Assert.Equal(1, saved.CompletedLevelsCount);
		Assert.Equal(2, PlayerPrefsStorage.GetNumberCollectedStarsForPack("Factory"));
		string file = Path.Combine(Data, "Factory.xml");
		// The pack name must not appear in plain text in the saved file.
		Assert.DoesNotContain("Factory", File.ReadAllText(file));
		File.WriteAllText(file, "garbage");
		// A corrupted file loads as fresh progress, so level 1 is Locked again.
		Assert.Equal(Status.Locked, storage.LoadProgress("Factory").levels[1].levelAchievement.completionStatus);
	}

	[Fact]
	public void LabUnlock_CountsCityAndFactoryStarsUpTo300()
	{
		Start();
		Won("City", 64);
		Won("Factory", 35);
		Won("Laboratory", 10);
		// 297 matches three stars for each of the 99 City and Factory levels, so the 10 Laboratory
		// wins add nothing.
		Assert.Equal(297, PlayerPrefsStorage.GetTotalStarsCollectedToUnlockLab());
		Assert.False(UnlockLevelUtils.IsLabUnlocked());
		Won("Factory", 36);
		Assert.True(UnlockLevelUtils.IsLabUnlocked());
	}

	[Fact]
	public void AdCounter_AllowsEveryFifthVisit()
	{
		Start();
		// Each call advances the counter, and only the fifth and tenth calls return true.
		Assert.Equal("0000100001", string.Concat(Enumerable.Range(0, 10).Select(i => PlayerPrefsStorage.IsCounterValidToShowAds() ? 1 : 0)));
	}

	[Theory]
	[InlineData(16, false)]
	[InlineData(17, true)]
	public void AdMarker_SetOnceMoreThan16CityLevelsAreDone(int levels, bool marked)
	{
		Start();
		Won("City", levels);
		AdsManager.Instance.ShowAdsOnLevelPickerScreen();
		// Sixteen finished City levels are not enough; seventeen set the marker and log the
		// analytics event.
		Assert.Equal(marked, PlayerPrefsStorage.IsMarkedValidToShowAds());
		Assert.Equal(marked, Log.Contains("[Flurry] event StartedShowingAds"));
	}

	[Theory]
	[InlineData("AllStars TwoStars Unlocked Locked|Perfect Unlocked", 9)]
	[InlineData("AllStars Unlocked Perfect", 3)]
	[InlineData("NoStars OneStar TwoStars", 3)]
	public void LeaderboardScore_AddsPointsUpToTheFirstUnfinishedLevel(string packs, int score)
	{
		// Each level's index is its position in the pack.
		var list = packs.Split('|').Select(p => new LevelPack
		{
			levels = p.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)
				.Select((s, i) => new Level(i, new LevelAchievement((Status)Enum.Parse(typeof(Status), s)))).ToList()
		}).ToList();
		// Each pack is scored up to its own first Unlocked or Locked level. With Perfect 4,
		// AllStars 3 and TwoStars 2, the first case gives 3+2 plus 4 = 9. The Perfect level after
		// Unlocked in the second case scores nothing.
		Assert.Equal(score, MoblieAchievementUtils.CalculatePacksLeaderBoardScore(list));
	}

	[Theory]
	[InlineData(4, 3, 75f, false)]
	[InlineData(25, 30, 100f, true)]
	public void RewardPercentage_IsCappedAt100(int target, int collected, float percent, bool complete)
	{
		var reward = new MobileReward("r", target, collected);
		// 3 of a target of 4 gives 75%, and 30 of 25 is capped at 100% and counts as complete.
		Assert.Equal(percent, reward.CalculatePercentageProgress(), 3);
		Assert.Equal(complete, reward.IsComplete());
	}
}
