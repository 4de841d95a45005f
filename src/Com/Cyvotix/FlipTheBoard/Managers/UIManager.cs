/*
 * Switches between the game's menu screens and the in-game HUD as a single scene instance through
 * MonoSingleton. Init caches the game manager and the controller components on the HUD and grid
 * panels, sets the current pack to "City", loads stored progress and opens the main menu; the grid
 * and HUD methods need those cached references, so Init has to run first. Navigation methods swap
 * panels through UIWindow.Show and start background coroutines, while the update methods pass
 * gameplay values on to the HUD controller.
 */
using System.Collections.Generic;
using Com.Cyvotix.Framework;
using UnityEngine;
using Com.Cyvotix.FlipTheBoard.UI;
using Com.Cyvotix.FlipTheBoard.PersistantStorage;
using Com.Cyvotix.FlipTheBoard.Model;
using Com.Cyvotix.FlipTheBoard.Integration;


namespace Com.Cyvotix.FlipTheBoard.Managers
{
    public class UIManager : MonoSingleton<UIManager>
    {
        /// <summary>
        /// Played when the level-complete screen opens.
        /// </summary>
        public AudioClip winSound;
        public AudioClip loseSound;

        public UIPanel mainMenuPanel;

        public UIPanel levelPacksListPanel;
        public UIPanel settingsPanel;
        public UIPanel aboutPanel;

        /// <summary>
        /// Must carry a LevelPackGridConstructor, which Init caches for building and clearing the
        /// level picker.
        /// </summary>
        public UIPanel levelPackGridPanel;

        public UIPanel gameUIPanel;

        public UIPanel levelCompletePanel;
        
        public GameBackgroundController backgroundController;

        public ShowLevelCompleteController levelCompleteController;

        

        private GameManager _gameManager;

        private ProgressStorageManager _progressStorageManager;

        private GameUiPanelController _gameUIController;

        private LevelPackGridConstructor _gridConstructor;

        private Dictionary<string, LevelPack> _progressDictionary;

        public override void Init()
        {
            _gameManager = MonoSingleton<GameManager>.Instance;

            _gameUIController = gameUIPanel.gameObject.GetComponent<GameUiPanelController>();
            _gridConstructor = levelPackGridPanel.gameObject.GetComponent<LevelPackGridConstructor>();

            CurrentLevelPackName = "City";

            LoadProgress();
            UIWindow.Show(mainMenuPanel);
        }

        /// <summary>
        /// Creates the storage manager that ConstructCurrentLevelPackGrid later relies on, and
        /// loads the City and Factory packs into the dictionary keyed by pack name.
        /// </summary>
        private void LoadProgress()
        {
            _progressDictionary = new Dictionary<string, LevelPack>();

            _progressStorageManager = new ProgressStorageManager();
            _progressDictionary["City"] = _progressStorageManager.LoadProgress("City");
            _progressDictionary["Factory"] = _progressStorageManager.LoadProgress("Factory");
        }

        /// <summary>
        /// Starts as "City" in Init and changes whenever a pack grid opens, so leaving a level
        /// returns to the last opened pack.
        /// </summary>
        public string CurrentLevelPackName
        {
            get;
            set;
        }

        /// <summary>
        /// Always uses the City game background, whatever pack is current.
        /// </summary>
        public void ShowTutorialBackground()
        {
            StartCoroutine(backgroundController.ShowGameBackground("City"));
        }

        public void ShowMainMenu()
        {
            UIWindow.Show(mainMenuPanel);
        }

        public void ShowSettings()
        {
            UIWindow.Show(settingsPanel);
        }

        public void ShowAbout()
        {
            UIWindow.Show(aboutPanel);
        }

        public void ShowLevelPacksList()
        {
            StartCoroutine(backgroundController.ShowMenuBackground());
            UIWindow.Show(levelPacksListPanel);
        }

        /// <summary>
        /// Clears the picker grid first, so the next ShowLevelPackGrid call starts from an empty
        /// grid.
        /// </summary>
        public void ShowLevelPacksListFromGrid()
        {
            _gridConstructor.ClearGrid();
            ShowLevelPacksList();
        }

        /// <summary>
        /// Records the pack, starts its background coroutine, builds the grid synchronously and
        /// logs analytics. It then shows the panel, asks AdsManager to try an ad and resets its
        /// timer.
        /// </summary>
        public void ShowLevelPackGrid(string levelPackName)
        {
            CurrentLevelPackName = levelPackName;
            StartCoroutine(backgroundController.ShowGameBackground(CurrentLevelPackName));
            ConstructCurrentLevelPackGrid();
            Debug.Log("Construction finished");
            FlurryAnalyticsLogger.LogShowPacksGrid(levelPackName);
            UIWindow.Show(levelPackGridPanel);

            // try to show ad
            MonoSingleton<AdsManager>.Instance.ShowAdsOnLevelPickerScreen();
            MonoSingleton<AdsManager>.Instance.ResetAdsTimer();
        }

        public void ShowGameUI()
        {
            // The controller is reset before the panel shows. The label update after it reads
            // GameManager's current level, so a level must already be loaded.
            _gameUIController.Reset();
            UIWindow.Show(gameUIPanel);
            UpdateLevelNameLabel();
        }

        public void BackToCurrentLevelPackWhileInGame()
        {
            // Unloads the level before rebuilding the grid for the same pack; this path also runs
            // the ad attempt in ShowLevelPackGrid.
            _gameManager.UnloadCurrentLevel();
            ShowLevelPackGrid(CurrentLevelPackName);
        }

        public void ReloadCurrentLevel()
        {
            MonoSingleton<GameManager>.Instance.ReloadCurrentLevel();

        }

        public void ShowLevelComplete(AchievementUtils.LevelCompletionStatus status)
        {
            // Plays the win sound, shows the panel and fills it from the status, then asks
            // AdsManager whether an ad is due.
            MonoSingleton<SoundManager>.Instance.Play(winSound);
            UIWindow.Show(levelCompletePanel);
            levelCompleteController.DisplayAchievement(status);

            // try to show ad after win
            MonoSingleton<AdsManager>.Instance.ShowAdOnWinScreenIfRequired();
        }

        private void ConstructCurrentLevelPackGrid()
        {
            // Reads the pack from storage on every call rather than from the dictionary filled in
            // LoadProgress, then hands it to the grid constructor.
            LevelPack currentPack = _progressStorageManager.LoadProgress(CurrentLevelPackName);
            _gridConstructor.ConstructPickerScreen(currentPack);
        }

        public void UpdateLevelTimer(float time)
        {
            _gameUIController.UpdateTimerLabel(time);
        }

        public void UpdatePairLabel(int max, int current)
        {
            Debug.Log("max " + max);
            _gameUIController.UpdatePairLabel(max, current);
        }

        public void UpdateMoveCountLabel(int moveCount)
        {
            _gameUIController.UpdateMoveCountLabel(moveCount);
        }

        private void UpdateLevelNameLabel()
        {
            // UIUtils converts the stored level index into the number shown to the player.
            int levelIndex = MonoSingleton<GameManager>.Instance.CurrentGameLevel.LevelIndex;
            int levelNumber = UIUtils.CalculateDisplayedLevelNumber(levelIndex);
            _gameUIController.UpdateLevelNameLabel(levelNumber);
        }
    }

}
