/*
 * Writes level name, timer, pairs and moves into their labels during play, starts a warning
 * animation in the last three seconds, and swaps the timer for a time-out label at zero. Reset
 * undoes those timer changes, stopping the animation and restoring size and colour.
 */
using Com.Cyvotix.Framework;
using Com.Cyvotix.FlipTheBoard.Managers;
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.UI
{
	public class GameUiPanelController : MonoBehaviour
	{
		public UILabel levelNameLabel;
		public UILabel timerLabel;
		public UILabel timerIsOutLabel;
		public UILabel pairsLabel;
		public UILabel movesLabel;

		private const string timePrefix = "Time: ";
		private const string pairPrefix = "Pairs: ";
		private const string movesPrefix = "Moves: ";

		public void Reset()
		{
			timerIsOutLabel.gameObject.Disable();
			timerLabel.gameObject.Enable();
			timerLabel.gameObject.GetComponent<Animation>().Stop();
			timerLabel.MakePixelPerfect();
			timerLabel.color = Color.white;
		}

		public void UpdateLevelNameLabel(int levelNumber)
		{
			int gridSize = GameManager.Instance.CurrentGameLevel.BoardSize;
			// Board size fills both slots, so level 7 on a board of size 5 reads "Level 7 (5x5)".
			levelNameLabel.text = string.Format("Level {0} ({1}x{1})", levelNumber, gridSize);
		}

		/** In game timer */
		public void UpdateTimerLabel(float timeSeconds)
		{
			// F0 rounds to whole seconds, so 2.6 shows as "Time: 3".
			timerLabel.text = string.Format("Time: {0:F0}", timeSeconds);

			// Show in red if less then 3 sec
			if (timeSeconds <= 3)
			{
				// Zero time is out
				if (timeSeconds < float.Epsilon)
				{
					timerLabel.gameObject.Disable();
					timerIsOutLabel.gameObject.Enable();
				}

				Animation anim = timerLabel.gameObject.GetComponent<Animation>();
				// Starting only when stopped lets the animation run through instead of restarting
				// on every call.
				if (!anim.isPlaying)
				{
					anim.Play();
				}
			}
		}

		public void UpdatePairLabel(int max, int current)
		{
			pairsLabel.text = string.Format("Pairs: {0} of {1}", current, max);
		}

		public void UpdateMoveCountLabel(int movesCount)
		{
			movesLabel.text = movesPrefix + movesCount;
		}
	}
}
