// One test per job, played through the example's scene.
using System.IO;
using System.Linq;
using System.Reflection;
using Chartboost;
using Com.Cyvotix.FlipTheBoard.Model;
using Com.Cyvotix.FlipTheBoard.PersistantStorage;
using Com.Cyvotix.FlipTheBoard.UI;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using Status = Com.Cyvotix.FlipTheBoard.Model.AchievementUtils.LevelCompletionStatus;

/// <summary>
/// Each test builds a fresh scene through Start, on Android unless another platform is given.
/// Played and Won seed saved progress only where the scenario needs a returning player. Text
/// commands then drive the game, and the checks read screen lines, the captured log or stored
/// progress. The data folder and the log belong to a single test instance.
/// </summary>
public class JobTests : GameTest
{
	[Fact]
	public void StartShowsMainMenuAndMakesProgressFiles()
	{
		Start();
		Assert.Equal("PanelMainMenu", Panels);
		Assert.Equal("MenuBackground", Line("background: "));
		Assert.StartsWith("ButtonPlay, ButtonToSettings", Buttons);
		// Progress files for both City and Factory already sit in this test's data folder right
		// after start, before any level is played.
		Assert.True(File.Exists(Path.Combine(Data, "City.xml")) && File.Exists(Path.Combine(Data, "Factory.xml")));
	}

	[Fact]
	public void FirstPlayOpensCityLevelOneWithStoryThenTutorial()
	{
		// With no Played call this is a first run, so Play goes straight into City level 1 instead
		// of the pack list.
		Start();
		Do("click ButtonPlay");
		Assert.Equal("PanelGameUI", Panels);
		Assert.Equal("Level 1 (3x3)", Line("LabelLevelName: "));
		Assert.Equal("CityBackground", Line("background: "));
		Assert.StartsWith("DialogStoryBig(Clone)", Line("dialogs: "));
		Assert.Equal("The city's water mains are in a mess. Join the hydrants!", Line("LabelText: "));
		// Clicking Play clears the first-time flag at once, before the story or the tutorial is
		// dismissed.
		Assert.False(PlayerPrefsStorage.IsUserPlayingFirstTime());
		Do("click ButtonOk");
		Assert.StartsWith("DialogTutorial(Clone)", Line("dialogs: "));
		Assert.Equal("Step 1", Line("LabelTitle: "));
	}

	[Fact]
	public void PlayAgainListsPacksWithStarsAndLabLock()
	{
		Start();
		Played();
		// City's first two levels at Perfect give 6 stars and Factory's one at OneStar gives 1.
		// That makes 7 held, so 300 − 7 = 293 remain for the lab; each pack's 192 is 64 levels
		// times 3.
		Won("City", 2);
		Won("Factory", 1, Status.OneStar);
		Do("click ButtonPlay");
		Assert.Equal("PanelLevelPacks", Panels);
		string s = Screen;
		Assert.Contains("PackCity: City\n  LabelStars: *6 of 192\n  PackFactory: Factory\n  LabelStars: *1 of 192", s);
		Assert.Equal("293*left to unlock", Line("LabelInfo: "));
		Assert.Equal("PackCity, PackFactory, ButtonToMainMenu", Buttons);
	}

	[Fact]
	public void OpenPackShowsGridPagesTilesAndName()
	{
		Start();
		Played();
		// The later Won call overwrites level 1 with Perfect. Levels 2 and 3 stay at two stars,
		// level 4 is open and the rest are locked, as page 1 shows below.
		Won("City", 3, Status.TwoStars);
		Won("City", 1);
		Do("click ButtonPlay", "click PackCity");
		Assert.Equal("PanelLevelPackGrid", Panels);
		string s = Screen;
		Assert.Contains("LabelSetName: Streets\n  LabelSetName: Bridges\n  LabelSetName: Docks\n  LabelSetName: Towers\n  LabelCityName: City\n", s);
		Assert.Contains("page 1: 1***+ 2**- 3**- 4... 5L 6L", s);
		// Tile numbers restart at 1 on each page of 16, so page 4 holds levels 49 to 64.
		Assert.Contains("page 4: 1L 2L", s);
		Assert.Equal("O---", Line("paginator: "));
		Assert.Equal("CityBackground", Line("background: "));
		Assert.Equal("LevelTile(Clone) x4, ButtonToLevelPacksListFromGrid", Buttons);
	}

	[Fact]
	public void ScrollingTheGridMovesThePaginator()
	{
		Start();
		Played();
		Do("click ButtonPlay", "click PackCity");
		// Opening the grid plays no swipe sound; only scrolling plays it.
		Assert.DoesNotContain("[Audio] swipe", Log);
		// One screen width (1080) of scroll moves one page, so -1080 lands on page 2 and a further
		// -2160 on page 4.
		Do("scroll -1080");
		Assert.Equal("-O--", Line("paginator: "));
		Assert.Contains("[Audio] swipe", Log);
		Do("scroll -2160");
		Assert.Equal("---O", Line("paginator: "));
		// Another pack's grid opens on its first page again.
		Do("click ButtonToLevelPacksListFromGrid", "click PackFactory");
		Assert.Equal("O---", Line("paginator: "));
	}

	[Fact]
	public void LevelTileStartsItsLevel()
	{
		Start();
		Played();
		// Winning level 1 unlocks level 2, whose tile is clicked below.
		Won("City", 1);
		Do("click ButtonPlay", "click PackCity", "click LevelTile 2");
		Assert.Equal("PanelGameUI", Panels);
		Assert.Equal("Level 2 (3x3)", Line("LabelLevelName: "));
		Assert.Equal("Pairs: 0 of 2", Line("LabelPairs: "));
		Assert.Equal("Moves: 0", Line("LabelMoves: "));
		string s = Screen;
		Assert.Contains("hC hY e.   #. hY e.", s);
		Assert.Contains("e. e. hC   e. e. e.", s);
		Assert.Equal("f0 Down, f1 Down/ToRight, f8 Up/ToLeft, r1 Down/ToLeft", Line("exits: "));
		Assert.Contains("camera at (0.0, 0.0, 6.2)", s);
		// The stored last-played index is 0-based, so tile 2 is stored as 1.
		Assert.Equal(1, PlayerPrefsStorage.GetLastLevelPlayedIndex("City"));
	}

	[Fact]
	public void DraggingJoinsTwoHydrants()
	{
		Start();
		Played();
		Won("City", 1);
		Do("click ButtonPlay", "click PackCity", "click LevelTile 2");
		// None of these drags lays a tube, and the run must not throw. The two swipes turn the
		// board to the rear and back.
		Do("drag f2 f5", "drag f0 f1", "swipe -400", "drag r1 r0", "swipe -400");
		Assert.Equal("(0):", Line("tubes "));
		Assert.DoesNotContain("InvalidOperationException", Log);
		// Dragging back onto f3 takes f6 off the pipe again, so only f3 stays cyan and 2 moves are
		// counted.
		Do("drag f0 f3 f6 f3");
		Assert.Equal(BubbleColors.Cyan, El("f3").color);
		Assert.Equal(BubbleColors.NoColor, El("f6").color);
		Assert.Equal("Moves: 2", Line("LabelMoves: "));
		Assert.DoesNotContain("[Audio] pair", Log);
		// Moves rise from 2 to 5, one for each of f6, f7 and f8. Reaching the second cyan hydrant
		// completes the pair, plays the pair sound and lays four tube pieces.
		Do("drag f0 f6 f7 f8");
		Assert.True(new[] { "f3", "f6", "f7" }.All(e => El(e).color == BubbleColors.Cyan));
		Assert.Equal("Pairs: 1 of 2", Line("LabelPairs: "));
		Assert.Equal("Moves: 5", Line("LabelMoves: "));
		Assert.Equal("(4): StraightBigToRight, StraightBigDown, StraightMediumToRight, TurnMediumDownRight", Line("tubes "));
		Assert.Contains("[Audio] pair", Log);
	}

	[Fact]
	public void PipeGoesThroughHoleToOtherFace()
	{
		Start();
		Played();
		Won("City", 1);
		Do("click ButtonPlay", "click PackCity", "click LevelTile 2");
		// The pipe goes into the hole at f4 and comes out at r4 on the rear, which takes the
		// colour though no pair is made yet.
		Do("drag f1 f2 f5 f4");
		Assert.Equal(BubbleColors.Yellow, El("r4").color);
		Assert.Equal("Pairs: 0 of 2", Line("LabelPairs: "));
		// The rear end is continued only after the board has been turned.
		Do("swipe -400", "drag r4 r3 r6 r7 r8 r5 r2 r1");
		Assert.True(new[] { "f4", "r4", "r3", "r2" }.All(e => El(e).color == BubbleColors.Yellow));
		Assert.Equal("Pairs: 1 of 2", Line("LabelPairs: "));
		Assert.Contains("IntoHole", Line("tubes "));
	}

	[Fact]
	public void SwipeTurnsAndFlipsTheBoardWithTheWheel()
	{
		Start();
		Played();
		Won("City", 1);
		Do("click ButtonPlay", "click PackCity", "click LevelTile 2");
		// A short swipe leaves the board at 0°. A -400 swipe turns it to 180° with the wheel
		// following, and another -400 turns both back.
		Do("swipe -100");
		Assert.Equal(0f, Scene.Board.transform.eulerAngles.y, 1);
		Do("swipe -400");
		Assert.Contains("rotation (0.0, 180.0, 0.0)", Screen);
		Assert.Contains("wheel (0.0, 180.0, 0.0)", Screen);
		Do("swipe -400");
		Assert.Contains("rotation (0.0, 0.0, 0.0)", Screen);
		Assert.Contains("wheel (0.0, 0.0, 0.0)", Screen);
		// The swipe's length follows the screen's width, here half as wide.
		UnityEngine.Screen.width = 540;
		// -100 px is twice as large a share of 540 as of 1080, enough to flip where it was not
		// before. The width is restored in finally because Screen.width is static and later tests
		// rely on 1080.
		try { Do("swipe -100"); Assert.True(RearShown); }
		finally { UnityEngine.Screen.width = 1080; }
	}

	[Fact]
	public void QuickSwipeFlipsTheBoardWithFlipRotator()
	{
		// flip: true builds the scene variant in which a 150 px swipe already flips the board
		// either way.
		Start(flip: true);
		Played();
		Won("City", 1);
		Do("click ButtonPlay", "click PackCity", "click LevelTile 2", "swipe -150");
		Assert.Equal(180f, Scene.Board.transform.eulerAngles.y, 0);
		Assert.Equal(180f, Scene.Wheel.transform.eulerAngles.y, 0);
		Do("swipe 150");
		Assert.Equal(0f, Scene.Board.transform.eulerAngles.y, 0);
		// After a reload the same swipe still flips the board.
		Do("swipe -150", "click ButtonReloadCurrentLevel", "swipe -150");
		Assert.Equal(180f, Scene.Board.transform.eulerAngles.y, 0);
		// A tap while the board is past half its flip leaves the flip to end on the other face.
		Vector2 at = Camera.main.WorldToScreenPoint(GameObject.FindGameObjectWithTag("SlidePositionMarker").transform.position);
		// The pointer is pressed at the slide marker's screen position, moved 150 px right and
		// released, which starts the turn back towards 0°.
		Player.SetPointer(at, true);
		Player.SetPointer(at + new Vector2(150f, 0f), true);
		Player.SetPointer(at + new Vector2(150f, 0f), false);
		// Frames run until the angle drops below 80°, past the 90° midpoint. The loop stops after
		// at most 60 frames, so a stalled flip cannot hang the test.
		for (int i = 0; i < 60 && Scene.Board.transform.eulerAngles.y > 80f; i++) Player.Frame();
		Do("tap " + (int)at.x + " " + (int)at.y);
		Assert.Equal(0f, Scene.Board.transform.eulerAngles.y, 0);
	}

	[Fact]
	public void TimerWarnsThenShowsTimeIsOut()
	{
		Start();
		// On a first run ButtonOk closes the story, and 8.2 s later the countdown is in its last
		// seconds.
		Do("click ButtonPlay", "click ButtonOk", "wait 8.2");
		// Either 3 or 2 is accepted, so the check does not depend on where within a second the
		// wait ends. The timer label's running animation is the warning.
		Assert.Contains(Line("LabelTimer: "), new[] { "Time: 3", "Time: 2" });
		Assert.True(Object.FindObjectOfType<GameUiPanelController>().timerLabel.GetComponent<Animation>().isPlaying);
		Assert.Null(Line("LabelTimeIsOut: "));
		// Three more seconds run the clock out: the timer label goes and the time-out label
		// appears.
		Do("wait 3");
		Assert.Null(Line("LabelTimer: "));
		Assert.Equal("Time is out!", Line("LabelTimeIsOut: "));
	}

	[Fact]
	public void FinishingALevelRatesSavesAndShowsTheWin()
	{
		Start();
		Played();
		Won("City", 1);
		Do("click ButtonPlay", "click PackCity", "click LevelTile 2");
		// Both pairs are joined but some tiles stay empty, so the level is not won and a
		// dismissable hint explains why.
		Solve("f0 f3 f6 f7 f8 | f1 f4 r4 r1");
		Assert.Equal("Pairs: 2 of 2", Line("LabelPairs: "));
		Assert.Equal("Every tile needs a pipe before the level is done.", Line("LabelDescription: "));
		Do("click DialogDismissable", "click ButtonReloadCurrentLevel");
		// City1 is the full solution of level 2 (index 1); the wait lets the win panel come up.
		Solve(City1);
		Do("wait 2");
		Assert.Equal("PanelLevelComplete", Panels);
		Assert.Equal("***+", Line("won: "));
		Assert.Equal("ad (default)", Line("dialogs: "));
		Assert.Contains(Line("LabelPraise: "), new[] { "Perfect! Not a drop wasted.", "Flawless piping!" });
		// The saved City file holds no plain <LevelPack element, yet Progress still reads it back.
		Assert.DoesNotContain("<LevelPack", File.ReadAllText(Path.Combine(Data, "City.xml")));
		LevelPack city = Progress("City");
		Assert.Equal(Status.Perfect, city.levels[1].levelAchievement.completionStatus);
		Assert.Equal(Status.Unlocked, city.levels[2].levelAchievement.completionStatus);
		// The seeded level 1 gives 3 stars and this Perfect win gives 3 more, making 6 both for
		// City and towards the lab.
		Assert.Equal(6, PlayerPrefsStorage.GetNumberCollectedStarsForPack("City"));
		Assert.Equal(6, PlayerPrefsStorage.GetTotalStarsCollectedToUnlockLab());
		// The analytics event names the 0-based index 1 and marks a first win.
		Assert.Contains("[Flurry] event LevelComplete {level=1, status=Perfect, firstTime=True}", Log);
		Assert.Contains("[Social] score 8 on LEADERBOARD_ID", Log);
		Assert.Contains("[Audio] star", Log);
	}

	[Fact]
	public void WinScreenReplaysGoesNextAndBackToGrid()
	{
		Start();
		Played();
		Won("City", 62);
		// With the end story marked as shown, finishing City's last level goes straight to the win
		// panel.
		PlayerPrefsStorage.MarkEndStoryAsShown("City");
		// Tile 63 is index 62, shown as Level 15 on page 4.
		Do("click ButtonPlay", "click PackCity", "click LevelTile 63");
		Solve(City62);
		Do("wait 1");
		Assert.Equal("ButtonLoadNextLevel, ButtonToGridFromWinningScreen, ButtonReloadCurrentLevel", Buttons);
		// Replaying clears every tube from the board.
		Do("click ButtonReloadCurrentLevel");
		Assert.Equal("PanelGameUI", Panels);
		Assert.Equal("(0):", Line("tubes "));
		Solve(City62);
		// Next opens tile 64, Level 16 and the pack's last, whose win panel has no Next button.
		Do("wait 1", "click ButtonLoadNextLevel");
		Assert.Equal("Level 16 (5x5)", Line("LabelLevelName: "));
		Solve(City63);
		Do("wait 1");
		Assert.Equal("PanelLevelComplete", Panels);
		Assert.Equal("ButtonToGridFromWinningScreen, ButtonReloadCurrentLevel", Buttons);
		Do("click ButtonToGridFromWinningScreen");
		Assert.Equal("PanelLevelPackGrid", Panels);
		Assert.Contains("page 4: 1***+", Screen);
		// Line keeps the space after the colon, so EndsWith checks only that the last two tiles
		// are Perfect.
		Assert.EndsWith("15***+ 16***+", Line("page 4:"));
	}

	[Fact]
	public void InGameReloadAndBackToGrid()
	{
		Start();
		Played();
		Won("City", 1);
		Do("click ButtonPlay", "click PackCity", "click LevelTile 2", "drag f0 f3 f6");
		// f0 f3 f6 counts 2 moves, one per tile added after the hydrant.
		Assert.Equal("Moves: 2", Line("LabelMoves: "));
		// Reload zeroes the moves, removes tubes and colours, and logs the 0-based index 1.
		Do("click ButtonReloadCurrentLevel");
		Assert.Equal("PanelGameUI", Panels);
		Assert.Equal("Moves: 0", Line("LabelMoves: "));
		Assert.Equal("(0):", Line("tubes "));
		Assert.Equal(BubbleColors.NoColor, El("f3").color);
		Assert.Contains("[Flurry] event LevelReloaded {level=1}", Log);
		// Going back to the grid removes every board element.
		Do("click ButtonBackToCurrentLevelPackGrid");
		Assert.Equal("PanelLevelPackGrid", Panels);
		Assert.Empty(Scene.Board.GetComponentsInChildren<BoardElementApplied>());
	}

	[Fact]
	public void TutorialGuidesFourSteps()
	{
		Start();
		// In tutorial step 1 the drag f6 f7 is refused and counts no move; f0 f1 f2 then moves the
		// tutorial on to step 2.
		Do("click ButtonPlay", "click ButtonOk", "drag f6 f7");
		Assert.Equal("Moves: 0", Line("LabelMoves: "));
		Do("drag f0 f1 f2");
		Assert.Equal("Step 2", Line("LabelTitle: "));
		// A swipe during step 2 does not turn the board.
		Do("swipe -400");
		Assert.False(RearShown);
		Do("drag f6 f7 f8 f5 f4");
		Assert.Equal("Step 3", Line("LabelTitle: "));
		Assert.Equal("Slide here to flip the board", Line("LabelSlide: "));
		// Step 3 asks for the slide, and the swipe moves on to step 4, whose rear drag wins the
		// level.
		Do("swipe -400");
		Assert.Equal("Step 4", Line("LabelTitle: "));
		Do("drag r4 r7 r6", "wait 1");
		Assert.Equal("PanelLevelComplete", Panels);
		Assert.Equal("ad (default)", Line("dialogs: "));
	}

	[Fact]
	public void PackStoriesBeginAndEnd()
	{
		Start();
		Played();
		// With 63 levels won, tile 64 is City's last level, and its end story shows over the game
		// panel before the win panel.
		Won("City", 63);
		Do("click ButtonPlay", "click PackCity", "click LevelTile 64");
		Solve(City63);
		Do("wait 1");
		Assert.StartsWith("DialogStorySmall(Clone)", Line("dialogs: "));
		Assert.Equal("The city has water again. On to the factory!", Line("LabelText: "));
		Assert.Equal("PanelGameUI", Panels);
		// Closing the story lets the win panel follow.
		Do("click ButtonOk", "wait 1");
		Assert.Equal("PanelLevelComplete", Panels);
		Do("click ButtonToGridFromWinningScreen", "click ButtonToLevelPacksListFromGrid", "click PackFactory", "click LevelTile 1");
		Assert.Equal("The factory's pipes leak everywhere. Time to fix them.", Line("LabelText: "));
		// After the Factory begin story has been shown once, a reload shows no story, and both
		// shown flags are saved.
		Do("click ButtonOk", "click ButtonReloadCurrentLevel");
		Assert.Equal("ad (default)", Line("dialogs: "));
		Assert.True(PlayerPrefsStorage.WasEndStoryShown("City") && PlayerPrefsStorage.WasBeginStoryShown("Factory"));
	}

	[Fact]
	public void SettingsTogglesAreSavedAndAboutOpens()
	{
		Start();
		Do("click ButtonToSettings");
		Assert.Equal("PanelSettings", Panels);
		Assert.Equal("Sound: on", Line("ButtonSound: "));
		// Both toggles are stored in prefs, and turning music off stops it.
		Do("click ButtonSound", "click ButtonMusic");
		Assert.Equal("Sound: off", Line("ButtonSound: "));
		Assert.Equal("Music: off", Line("ButtonMusic: "));
		Assert.Contains("[Audio] stop music", Log);
		Assert.False(PlayerPrefsStorage.IsSoundEnabled() || PlayerPrefsStorage.IsMusicEnabled());
		Do("click ButtonToAbout");
		Assert.Equal("PanelAbout", Panels);
		Assert.Equal("Join the pipes of three towns.", Line("LabelAbout: "));
		Do("click ButtonToMainMenu");
		Assert.Equal("PanelMainMenu", Panels);
		// A second Start rebuilds the scene on the same data folder. Sound is still off until
		// clicked back on, and music stays off.
		Start();
		Do("click ButtonToSettings", "click ButtonSound");
		Assert.Equal("Sound: on", Line("ButtonSound: "));
		Assert.Equal("Music: off", Line("ButtonMusic: "));
	}

	[Fact]
	public void ResetProgressAfterPrefabConfirmation()
	{
		Start();
		Played();
		Won("City", 3);
		// Won with 3 levels makes indexes 0 to 2 Perfect.
		Do("click ButtonToSettings", "click ButtonResetProgress");
		Assert.StartsWith("DialogResetProgress(Clone);", Line("dialogs: "));
		Assert.Equal("Forget every level and star you have won?", Line("LabelDescription: "));
		// Cancel closes the prompt and keeps index 2 Perfect.
		Do("click ButtonCancelResetProgress");
		Assert.Equal("ad (default)", Line("dialogs: "));
		Assert.Equal(Status.Perfect, Progress("City").levels[2].levelAchievement.completionStatus);
		// Confirming resets level 0 to Unlocked and sets the first-time flag again. It also zeroes
		// City's stars and clears achievements through the social stub, which logs the reset.
		Do("click ButtonResetProgress", "click ButtonConfirmResetProgress");
		Assert.Equal("ad (default)", Line("dialogs: "));
		Assert.Equal(Status.Unlocked, Progress("City").levels[0].levelAchievement.completionStatus);
		Assert.True(PlayerPrefsStorage.IsUserPlayingFirstTime());
		Assert.Equal(0, PlayerPrefsStorage.GetNumberCollectedStarsForPack("City"));
		Assert.Contains("[Social] achievements reset", Log);
	}

	[Fact]
	public void ResetProgressAfterNativeDialogOnIPhone()
	{
		Start(RuntimePlatform.IPhonePlayer);
		Played();
		Won("City", 3);
		// On iPhone the prompt is a native dialog answered by command, and no keeps the progress.
		Do("click ButtonToSettings", "click ButtonResetProgress", "answer no");
		Assert.Equal(Status.Perfect, Progress("City").levels[2].levelAchievement.completionStatus);
		Do("click ButtonResetProgress");
		Assert.StartsWith("iOS dialog \"Reset progress\": Forget every level and star you have won?;", Line("dialogs: "));
		// Yes resets progress, so level 1 is Locked again, and the platform's own achievement
		// reset is logged.
		Do("answer yes");
		Assert.Equal("ad (default)", Line("dialogs: "));
		Assert.Equal(Status.Locked, Progress("City").levels[1].levelAchievement.completionStatus);
		Assert.True(PlayerPrefsStorage.IsUserPlayingFirstTime());
		Assert.Contains("[GameCenter] achievements reset", Log);
	}

	[Fact]
	public void AchievementAndLeaderboardButtonsOnPlayGames()
	{
		Start();
		// On Android both buttons show. Achievements go through the social stub, and the
		// leaderboard logs that it has no scores.
		Assert.Contains("ButtonShowAch, ButtonShowLB", Buttons);
		Do("click ButtonShowAch", "click ButtonShowLB");
		Assert.Contains("[Social] achievements:", Log);
		Assert.Contains("[PlayGames] leaderboard LEADERBOARD_ID: no scores", Log);
	}

	[Fact]
	public void GameCenterOnIPhone()
	{
		Start(RuntimePlatform.IPhonePlayer);
		// On iPhone the player signs in at start, and a gc.xml file is written to the data folder.
		Assert.Contains("[GameCenter] player signed in", Log);
		Assert.Contains("ButtonShowAch, ButtonShowLB", Buttons);
		Assert.True(File.Exists(Path.Combine(Data, "gc.xml")));
		Do("click ButtonShowAch");
		Assert.Contains("[GameCenter]   laboratory_complete_perfect 0%", Log);
		Played();
		// Won with 4 levels makes tile 5 (index 4) playable. Its win logs a bronze achievement
		// banner and a score of 20, which the leaderboard button shows later.
		Won("City", 4);
		Do("click ButtonPlay", "click PackCity", "click LevelTile 5");
		Solve("f2 f5 f4 f7 f6 f3 f0 f1 r1 r0 | r4 r3 r6 r7 r8 r5 r2");
		Do("wait 1");
		Assert.Contains("[GameCenter] banner: Wrench Collector Bronze", Log);
		Assert.Contains("[GameCenter] score 20 reported to pbleaderboard001", Log);
		Do("click ButtonToGridFromWinningScreen", "click ButtonToLevelPacksListFromGrid", "click ButtonToMainMenu", "click ButtonShowLB");
		Assert.Contains("[iOS] message: Leader Board pbleaderboard001 - Score: 20", Log);
	}

	[Fact]
	public void LabUnlocksAtThreeHundredStars()
	{
		Start();
		Played();
		// City's 192 stars plus Factory's 105 (35 × 3) make 297, 3 short of 300, so the lab pack
		// is not listed.
		Won("City", 64);
		Won("Factory", 35);
		Do("click ButtonPlay");
		Assert.Equal("3*left to unlock", Line("LabelInfo: "));
		Assert.DoesNotContain("PackLaboratory", Buttons);
		Do("click PackFactory", "click LevelTile 36");
		// A Perfect win on Factory tile 36 adds 3 stars and reaches 300, which brings up the
		// unlock dialog.
		Solve(Factory35);
		Do("wait 1");
		Assert.StartsWith("DialogDismissable(Clone)", Line("dialogs: "));
		Assert.Equal("Laboratory unlocked", Line("LabelTitle: "));
		// Winning the same level again shows no unlock dialog.
		Do("click ButtonReloadCurrentLevel");
		Solve(Factory35);
		Do("wait 1");
		Assert.Equal("PanelLevelComplete", Panels);
		Assert.DoesNotContain("DialogDismissable", Line("dialogs: "));
		Do("click ButtonToGridFromWinningScreen", "click ButtonToLevelPacksListFromGrid");
		Assert.Equal("PackCity, PackFactory, PackLaboratory, ButtonToMainMenu", Buttons);
		// The lab grid shows its own name label and not the Factory one.
		Do("click PackLaboratory");
		Assert.Equal("Laboratory", Line("LabelLaboratoryName: "));
		Assert.Null(Line("LabelFactoryName: "));
	}

	[Fact]
	public void AdsAtStartOnPickerAndAfterFifteenMinutes()
	{
		Start();
		// An ad dialog shows right at start.
		Assert.Equal("ad (default)", Line("dialogs: "));
		Played();
		Won("City", 17);
		Do("click ButtonPlay", "back");
		Assert.Null(CBBinding.OpenInterstitial);
		// The loop visits the pack grid five times. No interstitial is open during visits 1 to 4,
		// and one is open after the fifth.
		for (int visit = 1; visit <= 5; visit++)
		{
			Assert.Null(CBBinding.OpenInterstitial);
			Do("click ButtonPlay", "click PackCity", "click ButtonToLevelPacksListFromGrid", "click ButtonToMainMenu");
		}
		Assert.Equal("default", CBBinding.OpenInterstitial);
		Do("click ButtonPlay", "back");
		Assert.Null(CBBinding.OpenInterstitial);
		Do("click ButtonPlay", "click PackCity", "click LevelTile 2");
		Solve(City1);
		Do("wait 1");
		// A win straight after that shows no ad.
		Assert.Null(CBBinding.OpenInterstitial);
		// The private TimeWithoutAdsInSeconds field is set to 0 by reflection, so the next win
		// counts as coming after the fifteen minutes. Renaming that field breaks this line.
		typeof(AdsManager).GetField("TimeWithoutAdsInSeconds", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(AdsManager.Instance, 0);
		Do("click ButtonReloadCurrentLevel");
		Solve(City1);
		Do("wait 1");
		Assert.Equal("default", CBBinding.OpenInterstitial);
	}

	[Fact]
	public void AndroidBackButtonNavigates()
	{
		Start();
		// With no Played call, Play opens level 1 directly, and back then shows the pack grid.
		Do("click ButtonPlay", "back");
		Assert.Equal("PanelLevelPackGrid", Panels);
		Do("click LevelTile 1", "drag f0 f1 f2");
		Assert.Equal("Pairs: 1 of 2", Line("LabelPairs: "));
		// Two backs from the level reach the pack list, and one more reaches the main menu.
		Do("back", "back");
		Assert.Equal("PanelLevelPacks", Panels);
		Do("back");
		Assert.Equal("PanelMainMenu", Panels);
		Assert.True(Player.Running);
		// Back on the main menu stops the player.
		Do("back");
		Assert.False(Player.Running);
	}

	[Fact]
	public void AndroidDailyBonusPing()
	{
		Start();
		// The loop waits up to 50 × 0.1 s = 5 s for the ping's reply. The request goes to the
		// local bonus server that GameTest sets as the HTTP proxy.
		for (int i = 0; i < 50 && !Log.Contains("WWW "); i++) Do("wait 0.1");
		Assert.Matches("WWW Ok!: {\"uid\":\"[0-9a-f]{16}\",\"game_id\":\"com.cyvotix.plumberbob\",\"bonuses\":\\d+}", Log);
		// The ping is recorded for today, so the second Start skips it and logs that it already
		// pinged.
		Assert.True(PlayerPrefsStorage.AlreadyPingedToday());
		Start();
		Assert.Contains("ALREADY PINGED", Log);
	}

	[Fact]
	public void AnalyticsSessionsAndEvents()
	{
		Start();
		// The log echoes each command after "> ", so the checked block fixes the order. Pause ends
		// the session, resume logs a page view, and quit runs OnApplicationQuit and ends the
		// session again.
		Assert.Contains("[Flurry] session start\n[Flurry] event SessionStarted", Log);
		Do("click ButtonToSettings", "click ButtonToMainMenu", "click ButtonPlay", "pause", "resume", "quit");
		Assert.Contains("[Flurry] event SettingsEntered", Log);
		Assert.Contains("[Flurry] event LevelLoaded {level=0}", Log);
		Assert.Contains("> pause\n[Flurry] session end\n> resume\n[Flurry] page view\n> quit\nOnApplicationQuit\n[Flurry] session end", Log);
	}

	[Fact]
	public void InGameTestScene()
	{
		Start(scene: "tests");
		// The tests scene runs its own five tests at start and logs their tally.
		Assert.Contains("5 tests run, 5 passed, 0 failed", Log);
	}

	[Fact]
	public void PeerToPeerClickDemo()
	{
		Start(scene: "p2p");
		// A tap moves the green sphere to z 1 and the red one to the same spot, and one 8-byte
		// message is logged.
		Do("tap 300 400");
		GameObject green = Player.Roots.Single(g => g.name == "GreenSphere"), red = Player.Roots.Single(g => g.name == "RedSphere");
		Assert.Equal(1f, green.transform.position.z);
		Assert.Equal(green.transform.position, red.transform.position);
		Assert.Contains("[GameCenter] G:1 sends 8 bytes", Log);
	}

	[Fact]
	public void IAdBannerDemo()
	{
		Start(scene: "iad");
		Do("gui Show iAd Banner");
		Assert.Contains("Error loading", Log);
		// The first banner fails to load. The bottom one sits at y 1800, the 1920 screen height
		// minus its 120 height, across the full 1080 width.
		Do("gui Show iAd Banner Bottom");
		Assert.Contains("[iAd] banner at 0,1800 size 1080x120", Log);
		Assert.Contains("Ad loaded", Log);
		Assert.True(iAdBannerController.instance.IsShown);
		// Hiding the banner clears IsShown.
		Do("gui Hide iAd Banner");
		Assert.False(iAdBannerController.instance.IsShown);
	}
}
