/*
 * Decides when a pack's start and end stories appear, using saved flags so each shows once per
 * pack. The start story runs only on a pack's first level and the end story only on its last; when
 * the start story was already seen, the tutorial is tried instead.
 */
using Com.Cyvotix.Framework;
using Com.Cyvotix.FlipTheBoard.Managers;
using Com.Cyvotix.FlipTheBoard.PersistantStorage;
using Com.Cyvotix.FlipTheBoard.Tutorial;
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.UI
{
	public class StoryManager : MonoBehaviour
	{
		/*
		 * 
		 * BEGIN STORY
		 * 
		 */
		public void ShowBeginPackStoryIfRequired()
		{
			string packName = UIManager.Instance.CurrentLevelPackName;

			if (!GameManager.Instance.IsCurrentLevelFirst) return;

			if (PlayerPrefsStorage.WasBeginStoryShown(packName))
			{
				// Otherwise try to start tutorial, it would stop automatically if not first
				TutorialManager.Instance.StartTutorialIfFirstLevel();
			}
			else
			{
				ShowBeginPackStory(packName);
			}
		}

		private void ShowBeginPackStory(string packName)
		{
			if (packName == "City")
			{
				UIManager.Instance.ShowTutorialBackground();
			}

			PlayerPrefsStorage.MarkBeginStoryAsShown(packName);
			DialogManager.Instance.ShowStoryPackBegan(packName);
		}

		/*
		 * 
		 * END STORY
		 * 
		 */
		public bool ShowEndPackStoryIfRequired()
		{
			string packName = UIManager.Instance.CurrentLevelPackName;
			if (!GameManager.Instance.IsCurrentLevelLast || PlayerPrefsStorage.WasEndStoryShown(packName))
				return false;

			PlayerPrefsStorage.MarkEndStoryAsShown(packName);
			DialogManager.Instance.ShowStoryPackFinished(packName);

			return true;
		}
	}
}
