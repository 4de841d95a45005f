/*
 * Closes a story dialog: it turns game input back on after CreateStoryDialog turned it off,
 * removes itself, tries the tutorial, and on a pack's last level opens level completion.
 */
using Com.Cyvotix.Framework;
using Com.Cyvotix.FlipTheBoard.InputHandlers;
using Com.Cyvotix.FlipTheBoard.Managers;
using Com.Cyvotix.FlipTheBoard.Tutorial;
using UnityEngine;

public class StoryTellerDialogController : MonoBehaviour
{
	public UILabel titleLabel;
	public UILabel textLabel;
	public UISprite bubble;

	private void OnOkClicked()
	{
		Debug.Log("Ok clicked");

		InputValidator.Instance.EnableGameInput();
		Destroy(gameObject);

		TutorialManager.Instance.StartTutorialIfFirstLevel();
		CompleteLevelIfLast();
	}

	private void CompleteLevelIfLast()
	{
		if (GameManager.Instance.IsCurrentLevelLast)
		{
			UIManager.Instance.ShowLevelComplete(GameManager.Instance.CurrentAchievement.completionStatus);
		}
	}
}
