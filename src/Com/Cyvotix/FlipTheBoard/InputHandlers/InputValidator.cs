/*
 * Central gate that the swipe and connection handlers ask every frame before acting. A global flag
 * switched by EnableGameInput and DisableGameInput overrides everything. Otherwise input needs a
 * level in play and a board that is not returning to its front or rear state. While the tutorial
 * is enabled, its current step alone decides rotation.
 */
using Com.Cyvotix.FlipTheBoard.BoardView;
using Com.Cyvotix.FlipTheBoard.Managers;
using Com.Cyvotix.FlipTheBoard.Tutorial;
using Com.Cyvotix.Framework;

namespace Com.Cyvotix.FlipTheBoard.InputHandlers
{
	public class InputValidator : MonoSingleton<InputValidator>
	{
		public BoardRotator boardRotator;
		public TutorialManager tutorialManager;
		private GameManager _gameManager;

		private bool _isGameInputAllowed = true;

		public override void Init()
		{
			// Caches GameManager for both query methods, so Init must have run before they are
			// called.
			_gameManager = MonoSingleton<GameManager>.Instance;
		}

		public void EnableGameInput()
		{
			_isGameInputAllowed = true;
		}

		public void DisableGameInput()
		{
			_isGameInputAllowed = false;
		}

		public bool IsRotationSwipeAllowed()
		{
			if (!_isGameInputAllowed) {
				return false;
			}

			// The tutorial step's rule replaces the level and board-state checks entirely.
			if (tutorialManager.enabled) {
				return tutorialManager.CurrentStep.IsRotationAllowed;
			}
			return _gameManager.IsPlayingLevel && !boardRotator.IsReturningToFrontOrRearState;
		}

		public bool IsConnectionInputAllowed()
		{
			if (!_isGameInputAllowed) {
				return false;
			}
			return _gameManager.IsPlayingLevel && !boardRotator.IsReturningToFrontOrRearState;
		}
	}
}
