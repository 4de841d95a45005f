/*
 * Turns a horizontal drag that starts off every collider into board rotation. Press marks
 * BoardRotator as rotating, each held frame adds the growth in normalised drag distance to its
 * rotation coefficient, and release clears the state.
 */
using Com.Cyvotix.FlipTheBoard.BoardView;
using Com.Cyvotix.FlipTheBoard.Utilities;
using Com.Cyvotix.Framework;
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.InputHandlers
{
	public class RotationInput : MonoBehaviour
	{
		/// <summary>
		/// One unit of rotation per fifth of the screen width; for example 216 px when the screen
		/// is 1080 px wide.
		/// </summary>
		private float _swipeDistancePerRotationUnit { get { return Screen.width / 5f; } }

		private bool _swipeBegan;

		private Vector2 _startPosition;
		private float _currentSwipeRotationAmount;
		private Vector2 _previousTouchPosition;
		private BoardRotator _boardRotator;

		private void Awake()
		{
			_boardRotator = FindUtils.FindBoard().GetComponent<BoardRotator>();
		}

		private void Update()
		{
			if (MonoSingleton<InputValidator>.Instance.IsRotationSwipeAllowed() || Input.GetMouseButtonUp(0)) {
				HandleSwipeGesture();
			}
		}

		private void HandleSwipeGesture()
		{
			if (Input.GetMouseButtonDown(0)) {
				Vector3 pressPosition = Input.mousePosition;

				Transform hitTransform;
				bool raycastHitSomething = InputUtils.RaycastCurrentTouchPosition(out hitTransform);
				// A press on any collider, such as a board element, is left to the connection
				// input and starts no swipe.
				if (!raycastHitSomething) {
					_startPosition = pressPosition;
					_swipeBegan = true;
					_boardRotator.IsRotating = true;
					_previousTouchPosition = pressPosition;
				}
				return;
			}

			if (Input.GetMouseButton(0)) {
				if (_swipeBegan) {
					Vector2 touchPosition = Input.mousePosition;

					Vector2 deltaPosition = _startPosition - touchPosition;
					// Distance from the start point, in units of _swipeDistancePerRotationUnit; for example
					// 108 px at 216 px gives 0.5.
					float swipeRotationAmount = deltaPosition.magnitude / _swipeDistancePerRotationUnit;
					// Only the change since the previous frame is applied. The sign comes from
					// direction, so dragging back toward the start still adds movement in its own
					// direction.
					float deltaSwipe = Mathf.Abs(_currentSwipeRotationAmount - swipeRotationAmount);

					_currentSwipeRotationAmount = swipeRotationAmount;
					bool isSwipingHorizontally = Mathf.Abs(deltaPosition.x) > Mathf.Abs(deltaPosition.y);
					if (isSwipingHorizontally) {
						if (IsTouchMovingLeft(touchPosition)) {
							_boardRotator.currentRotationCoef += deltaSwipe;
						} else {
							_boardRotator.currentRotationCoef -= deltaSwipe;
						}

						// Updated only on horizontal frames, so the direction test compares
						// against the last horizontal position.
						_previousTouchPosition = touchPosition;
					}
				}
				return;
			}

			if (Input.GetMouseButtonUp(0)) {
				_swipeBegan = false;
				_boardRotator.IsRotating = false;
				_currentSwipeRotationAmount = 0f;
			}
		}

		private bool IsTouchMovingLeft(Vector2 newTouchPosition)
		{
			// True when the x coordinate decreased since the previous horizontal frame.
			return _previousTouchPosition.x > newTouchPosition.x;
		}
	}
}
