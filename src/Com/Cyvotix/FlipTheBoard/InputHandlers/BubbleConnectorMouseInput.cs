/*
 * Turns one finger drag into a connection move between board elements, polled every frame while
 * InputValidator allows connection input. Finger down raycasts the board, and a valid first
 * element starts the move in MoveManager. While the finger is held, each hit element extends the
 * move, and PathFinder's shortest path fills the gaps when the element is neither the last one nor
 * adjacent to it. Release finishes the move. MoveManager holds the move itself, and this class
 * only keeps whether one has begun.
 */
using Com.Cyvotix.FlipTheBoard.Managers;
using Com.Cyvotix.FlipTheBoard.Moves;
using Com.Cyvotix.FlipTheBoard.Model;
using Com.Cyvotix.Framework;
using UnityEngine;
using System.Collections.Generic;

namespace Com.Cyvotix.FlipTheBoard.InputHandlers
{
	public class BubbleConnectorMouseInput : MonoBehaviour
	{
		/// <summary>
		/// True from a valid first element until release; continuing and finishing are skipped
		/// while it is false.
		/// </summary>
		public bool MoveBegan { get; private set; }
		public IMoveValidator MoveValidator { get; set; }

		private void Awake()
		{
			MoveBegan = false;
			// Default rules; assigning MoveValidator after Awake replaces them.
			MoveValidator = new GameMoveValidator();
		}

		private void Update()
		{
			// While input is disallowed no branch below runs, so a begun move is neither extended
			// nor finished until input is allowed again.
			if (MonoSingleton<InputValidator>.Instance.IsConnectionInputAllowed())
				HandleMouseInput();
		}

		private void HandleMouseInput()
		{
			// GetMouseButton is also true on the press frame, so the early return keeps a new move
			// from also being extended in that same frame.
			if (InputUtils.IsMomentWhenFingerDown())
			{
				HandleFingerDown();
				return;
			}
			if (InputUtils.IsFingerStayingOnScreen())
			{
				if (MoveBegan)
					HandleContinuousTouch();
				return;
			}
			// A release with no begun move, for example one that started off the board, is
			// ignored.
			if (InputUtils.IsFingerLiftedUp() && MoveBegan)
			{
				HandleFingerUp();
				return;
			}
		}

		private void HandleFingerDown()
		{
			HandleInitialRaycast();
		}

		private void HandleInitialRaycast()
		{
			Transform hitTransform;
			if (InputUtils.RaycastCurrentTouchPosition(out hitTransform))
				BeginMoveIfBoardElementHit(hitTransform);
		}

		private void BeginMoveIfBoardElementHit(Transform hitTransform)
		{
			// Hits on anything that is not a board element neither start nor extend a move.
			if (hitTransform.IsBoardElement())
			{
				BoardElementApplied element = GetAppliedElement(hitTransform);
				BeginMoveIfValid(element);
			}
		}

		private void BeginMoveIfValid(BoardElementApplied initialHitElement)
		{
			if (MoveValidator.IsInitialMoveValid(initialHitElement))
				OnMoveBegan(initialHitElement);
		}

		private void OnMoveBegan(BoardElementApplied initialHitElement)
		{
			LogMoveBegan(initialHitElement);
			MonoSingleton<MoveManager>.Instance.OnBeginMove(initialHitElement);
			MoveBegan = true;
		}

		private void HandleContinuousTouch()
		{
			HandleSubsequentRaycast();
		}

		private void HandleSubsequentRaycast()
		{
			Transform hitTransform;
			if (InputUtils.RaycastCurrentTouchPosition(out hitTransform))
				ContinueMoveIfBoardElementHit(hitTransform);
		}

		private void ContinueMoveIfBoardElementHit(Transform hitTransform)
		{
			if (hitTransform.IsBoardElement())
			{
				BoardElementApplied lastElement = LastMoveElement();
				BoardElementApplied nextElement = GetAppliedElement(hitTransform);
				HandleMoveFromLastToNext(lastElement, nextElement);
			}
		}

		private void HandleMoveFromLastToNext(BoardElementApplied lastElement, BoardElementApplied nextElement)
		{
			// The same element or a neighbour goes straight to the validator. Any other element
			// needs a path, for example when a fast drag skips a cell between two frames.
			if (!AreTheSameElement(lastElement, nextElement) && !AreAdjacent(lastElement, nextElement))
			{
				HandlePathfindingMove(lastElement, nextElement);
			}
			else
			{
				ContinueMoveIfValid(nextElement);
			}
		}

		private void HandlePathfindingMove(BoardElementApplied lastElement, BoardElementApplied nextElement)
		{
			int fromElementId = lastElement.id;
			int toElementId = nextElement.id;
			BoardSides toElementSide = nextElement.side;

			// When the ids match but the sides differ, the elements are not the same, yet no path
			// is searched and nothing is added.
			if (fromElementId != toElementId)
			{
				Logger.D("PATHFINDING!!! from " + fromElementId + " to " + toElementId);
				List<BoardElementApplied> path = MonoSingleton<PathFinder>.Instance.FindShortestPath(fromElementId, toElementId, toElementSide);
				ConstructMoveWithPath(path);
			}
		}

		private void ConstructMoveWithPath(List<BoardElementApplied> path)
		{
			// Each path element is validated in turn; an invalid one is skipped and the rest are
			// still offered to the move.
			foreach (var pathElement in path)
			{
				ContinueMoveIfValid(pathElement);
			}
		}

		private void ContinueMoveIfValid(BoardElementApplied subsequentHitElement)
		{
			if (MoveValidator.IsSubsequentMoveValid(subsequentHitElement))
				OnMoveInProgress(subsequentHitElement);
		}

		private void OnMoveInProgress(BoardElementApplied nextElement)
		{
			MonoSingleton<MoveManager>.Instance.OnMoveContinue(nextElement);
		}

		private void HandleFingerUp()
		{
			// MoveManager is told first, and MoveBegan is cleared only afterwards.
			OnMoveFinished();
			LogMoveEnded();
		}

		private void OnMoveFinished()
		{
			MonoSingleton<MoveManager>.Instance.OnMoveFinished();
			MoveBegan = false;
		}

		private BoardElementApplied GetAppliedElement(Transform hitTransform)
		{
			return hitTransform.GetComponent<BoardElementApplied>();
		}

		private bool AreTheSameElement(BoardElementApplied lastElement, BoardElementApplied nextElement)
		{
			return lastElement.IsSameElement(nextElement);
		}

		private bool AreAdjacent(BoardElementApplied lastElement, BoardElementApplied nextElement)
		{
			// Adjacency is computed from the two ids and the current level's board size.
			return Utilities.GeneralUtils.AreElementsAdjacent(lastElement.id, nextElement.id, MonoSingleton<GameManager>.Instance.CurrentGameLevel.BoardSize);
		}

		private BoardElementApplied LastMoveElement()
		{
			return MonoSingleton<MoveManager>.Instance.GetLastElementOfCurrentMove();
		}

		private void LogMoveBegan(BoardElementApplied initialHitElement)
		{
			Logger.D("==== MOVE SUCCESSFULLY BEGAN === id: " + initialHitElement.id + ", side: " + initialHitElement.side);
		}

		private void LogMoveEnded()
		{
			Logger.D("=== MOUSE BUTTON RELEASED - MOVE ENDED ===");
		}
	}
}
