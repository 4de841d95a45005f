/*
 * Runs the lifecycle of a level. Loading reads the level model from a path built from the current
 * pack name and index, builds the board and fits the camera to it, then starts achievement, story,
 * ad and analytics tracking. Unloading recycles tubes, resets the rotators, destroys the board's
 * children, clears stored moves and connections and nulls the current level, so ReloadCurrentLevel
 * and LoadNextLevel unload before they load. CompleteLevel is a coroutine that MoveManager starts
 * once the level is solved: it records the achievement, logs and saves progress, checks the lab
 * unlock and shows a story or the win screen.
 */
using System.Collections;
using Com.Cyvotix.Framework;
using UnityEngine;
				
using Com.Cyvotix.FlipTheBoard.Model;
using Com.Cyvotix.FlipTheBoard.Moves;
using Com.Cyvotix.FlipTheBoard.PersistantStorage;
using Com.Cyvotix.FlipTheBoard.Integration;
using Com.Cyvotix.FlipTheBoard.UI;
using Com.Cyvotix.FlipTheBoard.Utilities;
using Com.Cyvotix.FlipTheBoard.BoardView;
using Com.Cyvotix.FlipTheBoard.Storage;


namespace Com.Cyvotix.FlipTheBoard.Managers {
	[RequireComponent(typeof(StoryManager))]
	public class GameManager : MonoSingleton<GameManager> {
		/// <summary>
		/// Bounds of the level indices; IsCurrentLevelFirst and IsCurrentLevelLast compare the
		/// loaded level's index against them.
		/// </summary>
		public const int FirstLevelIndex = 0;
		public const int LastLevelIndex = 63;


		public BoardConstructor boardConstructor;

		/// <summary>
		/// Set by CompleteLevel and not cleared by UnloadCurrentLevel, so it still holds the last
		/// completed level's result after the board is torn down.
		/// </summary>
		public LevelAchievement CurrentAchievement { get; private set; }

		/// <summary>
		/// Null between UnloadCurrentLevel and the next LoadLevel; the members that read LevelIndex
		/// need a loaded level.
		/// </summary>
		private GameLevelModel _currentGameLevel;
		public GameLevelModel CurrentGameLevel {
			get {
				return _currentGameLevel;
			}
		}

		public GameObject boardParent;

		public bool IsCurrentLevelFirst {
		get {
			return _currentGameLevel.LevelIndex == FirstLevelIndex;
		}
	}

	public bool IsCurrentLevelLast {
		get {
			return _currentGameLevel.LevelIndex == LastLevelIndex;
		}
	}

	public bool IsPlayingLevel  {
		get;
		set;
	}

	private AchievementManager _achievementManager;

        /// <summary>
        /// Caches the achievement manager, which load, unload and completion all call through this
        /// field.
        /// </summary>
        public override void Init() {
    		InputUtils.DisableMultitouch();
    		IsPlayingLevel = false;
    		_achievementManager = AchievementManager.Instance;
            FlipTheBoard.Integration.FlurryAnalyticsLogger.LogSessionStarted();
            Debug.Log ("GameManager inited.");
    	}
 	
	    public void ReloadCurrentLevel() {
		    // The index is read before unloading because UnloadCurrentLevel sets _currentGameLevel
		    // to null.
		    int currentIndex = _currentGameLevel.LevelIndex;
            FlurryAnalyticsLogger.LogLevelReloaded(currentIndex);
		    UnloadCurrentLevel();  
		    LoadLevel(currentIndex);
	    }

	    public void LoadNextLevel() {
		    // Captured before unloading for the same reason; from level 5 this loads level 6.
		    int nextIndex = _currentGameLevel.LevelIndex + 1;
		    UnloadCurrentLevel();    
		    LoadLevel(nextIndex);
	    }
	
	    public void LoadLevel(int levelIndex) {
		    // The last played index is stored under the current pack name, before the level file
		    // is read.
		    PlayerPrefsStorage.SaveLastLevelPlayedIndex(UIManager.Instance.CurrentLevelPackName, levelIndex);
            IsPlayingLevel = true;
            boardParent.Enable();
		    // For index 12 the path is the current pack name followed by "/level_12".
		    string pathToLevel = ManagerUtils.ConstructPathToCurrentLevelPackLevel(levelIndex);
		    _currentGameLevel = GameLevelReader.ReadGameLevelModel(pathToLevel);
		    // Board construction and camera fitting both read _currentGameLevel, so they must
		    // follow the read above.
		    ConstructBoard();   
		    AdjustCameraToBoardSize();
            
            UIManager.Instance.ShowGameUI();            
            _achievementManager.StartTrackingProgress();
            gameObject.GetComponent<StoryManager>().ShowBeginPackStoryIfRequired();
            AdsManager.Instance.StartTrackingTimeForAds();
            FlurryAnalyticsLogger.LogLevelLoaded(levelIndex);
	    }
	
	    public void UnloadCurrentLevel() {
		    // Cleared first so the flag is false while the board is being torn down.
		    IsPlayingLevel = false;
		    TubesPool.Instance.RecycleAllTubes();
		    ResetRotator();
            CommonUtils.DestroyAllChildren(boardParent.transform);
		    _achievementManager.Reset(); 
		    MoveStorage.Instance.ClearStorage();
		    MoveManager.Instance.Reset();
		    _currentGameLevel = null;
	    }
	
	    private void ResetRotator() {
		    boardParent.GetComponent<BoardRotator>().Reset();
		    // BoardRotator is reset unconditionally, while NewBoardRotator is reset only when the
		    // board parent has one.
		    if (boardParent.GetComponent<NewBoardRotator>() != null) boardParent.GetComponent<NewBoardRotator>().Reset();
	    }
	
	    public IEnumerator CompleteLevel() {
		    // The flag drops at once, half a second before the board is disabled.
		    IsPlayingLevel = false;
		    yield return new WaitForSeconds(0.5f);
		    boardParent.Disable();
		    CurrentAchievement = _achievementManager.GetLevelAchievement();   
            Debug.Log ("Ach: " + CurrentAchievement);
		    // Logging must run before SaveCompletedLevelProgress, because it compares the stored
		    // completed-level count from before this completion is saved.
		    LogLevelCompletion();
            SaveCompletedLevelProgress(CurrentAchievement);
		    // The unlock state is captured before the star count is updated, so the dialog below
		    // appears only when this completion changes the lab from locked to unlocked.
		    bool wasLabUnlocked = UnlockLevelUtils.IsLabUnlocked();
		    UnlockLevelUtils.UpdateCollectedStarsToUnlockLab();
		    ExternalAchievementManager.Instance.UpdateExternalAchievements();
		    ShowWinScreen(CurrentAchievement.completionStatus);
		    if (!wasLabUnlocked && UnlockLevelUtils.IsLabUnlocked()) DialogManager.Instance.ShowUnlockLabPack();
	    }
	
	    private void LogLevelCompletion() {
		    int completedLevelsCount = new ProgressStorageManager().LoadProgress(UIManager.Instance.CurrentLevelPackName).CompletedLevelsCount; 
		    // With 4 completed levels stored and level index 4 just finished, this counts as a
		    // first completion; replaying index 2 does not.
		    bool firstTimeCompleted = completedLevelsCount == _currentGameLevel.LevelIndex;
            Debug.Log ("Completed first time?: " + firstTimeCompleted + ", cur index: " + _currentGameLevel.LevelIndex + ", compl count : " + completedLevelsCount);
		    FlipTheBoard.Integration.FlurryAnalyticsLogger.LogLevelComplete(_currentGameLevel.LevelIndex, CurrentAchievement.completionStatus, firstTimeCompleted);
	    }

	    private void SaveCompletedLevelProgress(LevelAchievement achievement) {
		    var progressStorageManager = new ProgressStorageManager();
		    string levelPackName = UIManager.Instance.CurrentLevelPackName;
		    progressStorageManager.SaveProgress(levelPackName, _currentGameLevel.LevelIndex, achievement);
	    }
	
	    private void ShowWinScreen(AchievementUtils.LevelCompletionStatus completionStatus) {
		    // When the end-of-pack story check returns false, the level-complete screen is shown
		    // instead.
		    if(!gameObject.GetComponent<StoryManager>().ShowEndPackStoryIfRequired()) {
			    UIManager.Instance.ShowLevelComplete(completionStatus);
		    }
	    }
	
	    private void ConstructBoard() {
		    boardConstructor.ConstructBoard(_currentGameLevel);
	    }

	    private void AdjustCameraToBoardSize() {
		    GeneralUtils.AdjustCamera(_currentGameLevel.BoardSize);
        }

        public void OnApplicationQuit() {
            Debug.Log("OnApplicationQuit");
            FlipTheBoard.Integration.AnalyticsManager.Instance.OnEndSession();
        }

        /// <summary>
        /// Pausing ends the analytics session; resuming records a page view.
        /// </summary>
        public void OnApplicationPause (bool pauseStatus) { 
            if (pauseStatus) {
                FlipTheBoard.Integration.AnalyticsManager.Instance.OnEndSession();  
            } else {
                FlipTheBoard.Integration.AnalyticsManager.Instance.OnPageView();
            }
        }
    }
}
