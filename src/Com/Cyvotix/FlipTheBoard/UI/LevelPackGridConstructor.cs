/*
 * Fills a picker screen with one page per level set of a pack and one tile per level, then scrolls
 * to the page of the last played level. ConstructPickerScreen clears old content, hides the
 * screen's children behind a loading animation, starts the ConstructGrid coroutine and builds the
 * paginator at once. The coroutine adds tiles across several frames and ends by starting
 * FinishLoading, which reveals the children and moves the draggable panel. LevelTilesPerScreen
 * ties a level index to its page here, in PaginatorController and in UIUtils, so changing it
 * changes all three.
 */
using System.Collections;
using System.Collections.Generic;
using Com.Cyvotix.Framework;
using Com.Cyvotix.FlipTheBoard.Managers;
using Com.Cyvotix.FlipTheBoard.Model;
using static Com.Cyvotix.FlipTheBoard.Model.AchievementUtils;
using Com.Cyvotix.FlipTheBoard.PersistantStorage;
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.UI
{
	public class LevelPackGridConstructor : MonoBehaviour
	{
		public UIDraggablePanel draggable;
		public UICenterOnChild centerOnChild;

		public GameObject gridParent;
		public GameObject paginatorParent;
		public GameObject levelSetPrefab;

		public GameObject levelTilePrefab;
		public GameObject loadingAnimation;

		/// <summary>
		/// Other classes divide level indices by this to find a page, so index 37 sits on page 37 /
		/// 16 = 2.
		/// </summary>
		public const int LevelTilesPerScreen = 16;				// number of tiles displayed on one screen
		private const int LastTileIndexOnScreen = LevelTilesPerScreen - 1;

		private const float StartDraggablePanelOffset = -10.72f;	// starting position of the draggable panel

		public void ConstructPickerScreen(LevelPack levelPack)
		{
			ClearGrid();
			// This must come before StartCoroutine: it activates this object, and Unity can't
			// start a coroutine on an inactive GameObject.
			StartLoading();

			StartCoroutine(ConstructGrid(levelPack));
			// The paginator is built right away, while tiles are still being added over later
			// frames.
			ConstructPaginator(levelPack);
		}

		/// <summary>
		/// Every page is created before any tile, so each level's page already exists when its tile
		/// is added.
		/// </summary>
		private IEnumerator ConstructGrid(LevelPack levelPack)
		{
			// Build grid
			List<GameObject> levelSets = CreateLevelSets(levelPack);

			Debug.Log("Number of levels " + levelPack.levels.Count);

			// Add tiles
			for (int i = 0; i < levelPack.levels.Count; i++)
			{
				AddTileToTable(levelSets, levelPack.levels[i]);

				// With LastTileIndexOnScreen at 15 the loop pauses after tiles 0, 15, 30 and so on,
				// spreading instantiation over frames and asking the grid to lay out again after
				// each pause.
				if (i % LastTileIndexOnScreen == 0)	// yield every time when a screen is full
				{
					yield return new WaitForEndOfFrame();
					RepositionNow();
				}
			}

			// Starts only after every tile exists, so children are revealed fully built.
			StartCoroutine(FinishLoading());
		}

		public void ClearGrid()
		{
			CommonUtils.DestroyAllChildren(gridParent.transform);
			CommonUtils.DestroyAllChildren(paginatorParent.transform);
		}

		/// <summary>
		/// One page per set name returned for the pack, in that order; the list position becomes
		/// the page's levelSetIndex, which PaginatorController reads to know which page is centred.
		/// </summary>
		private List<GameObject> CreateLevelSets(LevelPack levelPack)
		{
			List<GameObject> levelSets = new List<GameObject>();

			List<string> levelSetNames = LevelSetsInfoReader.GetSetsByPackageName(levelPack.levelPackName);

			for (int i = 0; i < levelSetNames.Count; i++)
			{
				GameObject levelSet = NGUITools.AddChild(gridParent, levelSetPrefab);
				SetLevelSetTitle(levelSet, levelSetNames, i);
				SetLevelSetIndex(levelSet, i);

				levelSets.Add(levelSet);
			}

			return levelSets;
		}

		private void SetLevelSetIndex(GameObject levelSet, int index)
		{
			levelSet.GetComponent<LevelSetController>().levelSetIndex = index;
		}

		private void SetLevelSetTitle(GameObject levelSet, IList<string> names, int index)
		{
			levelSet.GetComponent<LevelSetController>().label.text = names[index];
		}

		/// <summary>
		/// The page comes from level.index, not loop order: index 37 / 16 = 2 puts the tile on the
		/// third page. An index past the last page makes levelSets[setNumber] throw
		/// ArgumentOutOfRangeException.
		/// </summary>
		private void AddTileToTable(IList<GameObject> levelSets, Level level)
		{
			// Get level set object
			int setNumber = level.index / LevelTilesPerScreen;

			// Get table
			UITable table = GetUITable(levelSets[setNumber]);

			// Add Level Tile
			GameObject tile = NGUITools.AddChild(table.gameObject, levelTilePrefab);

			// Add path to the Tile
			SetPathToLevel(tile, level);

			// Add proper image
			ConstructLevelTile(tile, level.levelAchievement.completionStatus, level.index);
		}

		private UITable GetUITable(GameObject levelSet)
		{
			return levelSet.GetComponent<LevelSetController>().levelsTable;
		}

		private void SetPathToLevel(GameObject tile, Level level)
		{
			tile.GetComponent<ButtonLevelTile>().levelToLoad = level.index;
		}

		private void RepositionNow()
		{
			// The NGUI grid lays out its children again on its next update, not at once.
			gridParent.GetComponent<UIGrid>().repositionNow = true;
		}

		private void ConstructLevelTile(GameObject tile, Model.AchievementUtils.LevelCompletionStatus completionStatus, int levelIndex)
		{
			DisplayAchievementController controller = tile.GetComponent<DisplayAchievementController>();
			// The shown number restarts on each page, so index 16 displays as 1.
			controller.LevelNumberDisplayed = UIUtils.CalculateDisplayedLevelNumber(levelIndex);
			controller.DisplayAchievement(completionStatus);
		}

		// ------------------------------ Paginator ---------------------
		private void ConstructPaginator(LevelPack levelPack)
		{
			int setsCount = LevelSetsInfoReader.GetSetsByPackageName(levelPack.levelPackName).Count;
			paginatorParent.GetComponent<PaginatorController>().Construct(setsCount);
		}

		private void ResetPaginator()
		{
			paginatorParent.GetComponent<PaginatorController>().Reset();
		}

		// ------------------------ LOADING GRID--------------------------
		private void StartLoading()
		{
			gameObject.SetActive(true);
			// Hides every child first and then switches the loading animation back on, so these
			// two calls must keep this order if the animation is one of the children.
			CommonUtils.DeactivateAllChildren(gameObject);
			ShowLoadingAnimation();
		}

		private IEnumerator FinishLoading()
		{
			// Enable childred
			CommonUtils.ActivateAllChildren(gameObject);
			HideLoadingAnimation();

			// Wait for elements to be initialized
			yield return null;

			// Reset panel position
			RestoreSavedPanelPosition();
		}

		private void RestoreSavedPanelPosition()
		{
			draggable.MoveRelative(CalculateRelativeOffset());
			// After the shift, snaps the panel to the nearest page so it rests exactly on one set.
			centerOnChild.Recenter();
		}

		private void ShowLoadingAnimation()
		{
			loadingAnimation.SetActive(true);
		}

		private void HideLoadingAnimation()
		{
			loadingAnimation.SetActive(false);
		}

		private Vector2 CalculateRelativeOffset()
		{
			// A last played index of 37 gives page 2, moving the panel to -2 × cellWidth from its
			// starting position, wherever an earlier visit left it.
			int lastLevelIndex = PlayerPrefsStorage.GetLastLevelPlayedIndex(UIManager.Instance.CurrentLevelPackName);
			int setIndex = lastLevelIndex / LevelTilesPerScreen;
			float offset = StartDraggablePanelOffset - draggable.transform.localPosition.x - setIndex * gridParent.GetComponent<UIGrid>().cellWidth;

			return new Vector2(offset, 0);
		}
	}
}
