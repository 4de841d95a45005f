/*
 * Draws one indicator per page and lights the one for the page the scroller has centred. Construct
 * must run first: it builds the item list, lays the row out, centres it and lights the page of the
 * last played level. After that, LateUpdate polls the centring component every frame and, when the
 * centred page's index differs from the stored one, plays a swipe sound and switches the lit item.
 */
using System.Collections.Generic;
using Com.Cyvotix.Framework;
using Com.Cyvotix.FlipTheBoard.Managers;
using Com.Cyvotix.FlipTheBoard.PersistantStorage;
using UnityEngine;

/// <summary>
/// Shows exactly one of its two child objects, so an item is either lit or dim.
/// </summary>
public class PaginatorItemController : MonoBehaviour
{
	public GameObject pageOn;
	public GameObject pageOff;

	public void TurnOn()
	{
		pageOn.SetActive(true);
		pageOff.SetActive(false);
	}

	public void TurnOff()
	{
		pageOn.SetActive(false);
		pageOff.SetActive(true);
	}
}

namespace Com.Cyvotix.FlipTheBoard.UI
{

	public class PaginatorController : MonoBehaviour
	{
		public AudioClip swipeSound;

		public GameObject paginationItemPrefab;
		public UICenterOnChild grid;

		private List<PaginatorItemController> _paginatorItems;
		private int _currentPageIndex;

		/// <summary>
		/// Starting at the page of the last played level means that page, once centred, matches the
		/// stored index and plays no swipe sound.
		/// </summary>
		private void OnEnable()
		{
			_currentPageIndex = PlayerPrefsStorage.GetLastLevelPlayedIndex(UIManager.Instance.CurrentLevelPackName)
													/ LevelPackGridConstructor.LevelTilesPerScreen;
		}

		/** Checks if paginator is displaying correct page
		 *  Updates if it's not
		 */
		private void LateUpdate()
		{
			UpdatePaginator();
		}

		/// <summary>
		/// Nothing happens until a page is centred; its levelSetIndex is used directly as an item
		/// index, so page order and item order must match.
		/// </summary>
		private void UpdatePaginator()
		{
			GameObject centeredObject = grid.centeredObject;
			if (centeredObject != null)
			{
				int centeredIndex = centeredObject.GetComponent<LevelSetController>().levelSetIndex;
				UpdateCenteredItemIfChanged(centeredIndex);
			}
		}

		private void UpdateCenteredItemIfChanged(int centeredIndex)
		{
			if (_currentPageIndex != centeredIndex)
			{
				SoundManager.Instance.Play(swipeSound);
				Debug.Log("Display: UPDATE");
				_currentPageIndex = centeredIndex;
				DisplayCorrespondingItem(centeredIndex);
			}
		}

		/** Enables frame with numeral = index */
		private void DisplayCorrespondingItem(int index)
		{
			// Needs Construct to have filled the list and an index below its count, or the lookup
			// throws.
			foreach (PaginatorItemController item in _paginatorItems)
			{
				item.TurnOff();
			}
			_paginatorItems[index].TurnOn();
		}
		
	/** Add sets*/
		public void Construct(int size)
		{
			_paginatorItems = new List<PaginatorItemController>();
			
			for (int i = 0; i < size; i++)
			{
				GameObject newItem = NGUITools.AddChild(gameObject, paginationItemPrefab);
				AddItemToList(newItem);
			}

			// The grid lays items out on its next update; the shift below depends only on count
			// and cellWidth, so it doesn't wait for that.
			RepositionItems();
			AdjustPosition(size);

			int setIndex = PlayerPrefsStorage.GetLastLevelPlayedIndex(UIManager.Instance.CurrentLevelPackName)
								/ LevelPackGridConstructor.LevelTilesPerScreen;
			DisplayCorrespondingItem(setIndex);
		}

		public void Reset()
		{
			CommonUtils.DestroyAllChildren(gameObject.transform);
		}

		/** Create a list of frames, so that we could turn on/off them if needed */
		private void AddItemToList(GameObject item)
		{
			PaginatorItemController itemController = item.GetComponent<PaginatorItemController>();
			_paginatorItems.Add(itemController);
		}

		/** Shift the gameobject to make it central */
		private void AdjustPosition(int pagesCount)
		{
			float posX = CalculatePosX(pagesCount);
			gameObject.transform.localPosition = new Vector3(posX, 0, 0);
		}

		private float CalculatePosX(int pagesCount)
		{
			float cellWidth = GetGrid().cellWidth;
			// With 3 pages and a cellWidth of 40, posX is -(60 - 20) = -40, which puts the middle
			// of a row laid out from 0 to 80 at the parent's origin.
			float posX = -(pagesCount * cellWidth / 2 - cellWidth / 2);
			return posX;
		}

		private void RepositionItems()
		{
			GetGrid().repositionNow = true;
		}

		private UIGrid GetGrid()
		{
			return gameObject.GetComponent<UIGrid>();
		}
	}
}
