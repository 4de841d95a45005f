/*
 * Handles the begin, continue and finish steps of drawing a move. OnBeginMove picks the stored
 * move that the touched element starts or lies in, then clears it or cuts it back and makes it the
 * current move. OnMoveContinue is called for each element reached and extends, cuts back or
 * ignores the move. OnMoveFinished updates pair counts, highlights a complete move and may finish
 * the level. _currentMove is the state these steps share, so begin must come first. Holes join a
 * move together with their opposite-side hole. A move that shares a hole with its paired move is
 * cut back without resetting that hole.
 */
using Com.Cyvotix.Framework;
using Com.Cyvotix.FlipTheBoard.Model;
using Com.Cyvotix.FlipTheBoard.Moves;
using Com.Cyvotix.FlipTheBoard.UI;
using Com.Cyvotix.FlipTheBoard.Utilities;
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.Managers {
	[RequireComponent(typeof(StoryManager))]
	public class MoveManager : MonoSingleton<MoveManager> {
        /// <summary>
        /// Named values passed as the resetCommonHoles argument of RevertMoveToSpecifiedElement.
        /// </summary>
        private const bool _doResetCommonHoles = true;
        private const bool _doNotResetCommonHoles = false;

		public MoveHighlighter moveHighlighter;
		public ConnectionsPainter connectionsPainter;

        private MoveStorage _moveStorage;

        /// <summary>
        /// Replaced on each begin by the cleared or reverted stored move, so later steps edit that
        /// stored sequence directly.
        /// </summary>
        private MoveSequence _currentMove;

        public override void Init() {
        	_currentMove = new MoveSequence();
        	_moveStorage = MoveStorage.Instance;
            Debug.Log ("MoveManager inited");
        }

        public BoardElementApplied GetLastElementOfCurrentMove() {
        	return _currentMove.GetLastAppliedElement();
        }

        /// <summary>
        /// Clears only the painted connections; GameManager clears the stored moves separately when
        /// it unloads a level.
        /// </summary>
        public void Reset() {
            connectionsPainter.Reset();
        }

        public void OnBeginMove(BoardElementApplied initialElement) {
        	Debug.Log("OnBeginMove()");
        	HandleMoveBegan(initialElement);
			// Pair counts are refreshed after begin because clearing or cutting a move can break a
			// complete pair.
			AchievementManager.Instance.UpdatePairsCount();
        }
        #region OnBeginMove

        private void HandleMoveBegan(BoardElementApplied initialElement) {
        	// AddElementToMove and AddOppositeSideHoleToMove paint new elements with this colour,
        	// taken from the touched element.
        	SetCurrentMoveColor(initialElement.color);

        	// A hydrant restarts its own move; any other element must already belong to a stored
        	// move, or the begin fails with an exception.
        	if (initialElement.IsHydrant()) {
                moveHighlighter.ResetPairHighlighting(initialElement);
        		HandleMoveStartingFromHydrant(initialElement);
               
        	} else {
        		MoveSequence moveWithElement;
        		if (_moveStorage.RetrieveMoveWithElement(initialElement, out moveWithElement)) {
                    moveHighlighter.ResetPairHighlighting(moveWithElement.GetFirstAppliedElement());
        			HandleMoveStartingFromHoleOrTile(moveWithElement, initialElement);
        		} else {
        			throw new System.InvalidOperationException("Something unexpected happened in BeginMove()"); 
        		}
        	}
        }

        private void HandleMoveStartingFromHydrant(BoardElementApplied initialHydrant) {
        	// The paired hydrant's move is first cut back to its last connector, then this
        	// hydrant's move is cleared and the hydrant re-added as the first element.
        	ManagerUtils.ResetPairedMoveToLastHole(initialHydrant);
        	MoveSequence moveContainingElement = initialHydrant.MoveElementBelongsTo;
        	// A shared hole is kept by clearing without resetting common holes, so the paired move
        	// keeps it; otherwise the move is fully cleared.
        	if (!moveContainingElement.IsEmpty() && ManagerUtils.ContainsCommonHole(moveContainingElement)) {
        		Debug.Log("BeginMove() : Moves HAVE common hole");
        		_currentMove = moveContainingElement.ClearMoveWithoutResettingCommonHoles();
        	} else {
        		Debug.Log("BeginMove() : Moves DO NOT HAVE common hole " + moveContainingElement.Size());
        		_currentMove = moveContainingElement.ClearMove();
        	}    	
        	_currentMove.AddAppliedElement(initialHydrant);
        }

        private void HandleMoveStartingFromHoleOrTile(MoveSequence moveWithElement, BoardElementApplied initialElement) {
        	// With a shared hole, the move is cut back and the common hole kept; otherwise the
        	// paired move is cut to its last hole first and this move reverted with common holes
        	// reset.
        	if (ManagerUtils.ContainsCommonHole(moveWithElement)) {
        		Debug.Log("BeginMove() : Moves have common hole.");
        		_currentMove = RevertMoveToSpecifiedElement(moveWithElement, initialElement, _doNotResetCommonHoles);
        	} else {
        		ManagerUtils.ResetPairedMoveToLastHole(moveWithElement.GetFirstAppliedElement());
        		_currentMove = RevertMoveToSpecifiedElement(moveWithElement, initialElement, _doResetCommonHoles);
        	}
        }

        #endregion

        /// <summary>
        /// Each call takes the first matching branch, so the order of these tests sets the rules.
        /// </summary>
        public void OnMoveContinue(BoardElementApplied next) {
            // A new element of the move's colour can only be the paired hydrant or a hole.
            if (!IsInCurrentMove(next) && HasTheSameColorAsCurrentMove(next)) {
                HandleSameColorHydrantOrHoleMove(next);
            }
            else if (IsLastElementOfCurrentMoveHydrant()) {
                if (IsElementInCurrentMove(next)) {
                    RevertMoveToSpecifiedElement(_currentMove, next, _doResetCommonHoles);
                }
            }
            else if (next.IsColorfulHole() && !next.IsSameColor(_currentMove.GetLastAppliedElement())) {
                HandleNextColorfulHole(next);
            }
            else if (IsLastElementOfCurrentMoveHole()) {
                BoardElementApplied lastElement = _currentMove.GetLastAppliedElement();
                Debug.Log("===== Last elment is hole: " + next.type + next.side + " " + next.id);
                // Crossing to the other side is allowed only to cut back two places, which passes
                // over the hole pair at the end.
                if (!next.IsOnSameSide(lastElement)) {
                    if (IsElementInCurrentMove(next) && ManagerUtils.IsValidToResetMoveWhenLastElementIsHole(_currentMove, next)) {
                        if (ManagerUtils.ContainsCommonHole(_currentMove)) {
                            Debug.Log("ContinueMove() : Moves have common hole.");
                            RevertMoveToSpecifiedElement(_currentMove, next, _doNotResetCommonHoles);
                        } else {
                            RevertMoveToSpecifiedElement(_currentMove, next, _doResetCommonHoles);
                        }
                    }
                } else if (IsElementInCurrentMove(next)) {
                    Debug.Log("<dlog> : !!!!");
                    RevertMoveToSpecifiedElement(_currentMove, next, _doResetCommonHoles);
                } else {
                	// Only free tiles raise the move count; holes do not.
                	if (next.IsFreeTile()) {
                		AchievementManager.Instance.IncrementMoveCount();
                	}
                    Debug.Log("ContinueMove() : Add element to move");
                    AddElementToMove(next);
                }
            }
            else if (IsElementInCurrentMove(next)) {
                // Cutting back at a hydrant is refused once the move has more than two elements.
                if (!IsCuttingMoveOnHydrantForbidden(next))
                    RevertMoveToSpecifiedElement(_currentMove, next, _doResetCommonHoles);
            } 
            //then continue with new element
            else if (next.IsUnoccupiedHole()) {
                AddHoleToMove(next);
            }
            else if (next.IsColorlessFreeTile()) {
                AddElementToMove(next);
                AchievementManager.Instance.IncrementMoveCount();
            } else {
                // Any element that matches no rule above ends in an exception.
                throw new System.InvalidOperationException("Something unexpected happened in OnMoveContinue()");
            }
        }

        /// <summary>
        /// A complete move keeps its hole; an incomplete one is cleared so the current move can
        /// take the hole.
        /// </summary>
        private void HandleNextColorfulHole(BoardElementApplied next) {
            MoveSequence moveWithHole = null;
            if (_moveStorage.RetrieveMoveWithElement(next, out moveWithHole)
                && !ManagerUtils.IsMoveComplete(moveWithHole.GetFirstAppliedElement())) {

                moveWithHole.ClearMove();
                AddHoleToMove(next);
            }
        }

        /// <summary>
        /// A hydrant must be outside every move and on the same side as the move's last element. A
        /// hole must be the last element of the paired move, so the two moves meet in it.
        /// </summary>
        private void HandleSameColorHydrantOrHoleMove(BoardElementApplied nextElement) {
            if (nextElement.IsHydrant() && !ManagerUtils.IsHydrantInSomeMove(nextElement) && IsOnSameSideWithCurrentLast(nextElement)) {
                AddElementToMove(nextElement);
            } else if (nextElement.IsHole()) {
                Debug.Log("ContinueMove() : Element is HOLE of the same color");
                if (IsNextElementLastElementOfAnotherMove(nextElement)) {
                    AddHoleToMove(nextElement);
                }
            } 

            Debug.Log("ContinueMove() : Element is in another saved move, move is not allowed");
        }

        public void OnMoveFinished() {
        	Debug.Log("FinishMove()");
			AchievementManager.Instance.UpdatePairsCount();
			// The first element of the current move is its starting hydrant, so the highlight
			// check starts from there.
			HighlightMoveIfComplete(_currentMove.GetFirstAppliedElement());
			CompleteLevelIfFinished();
        }

        private void HighlightMoveIfComplete(BoardElementApplied hydrant) {
			moveHighlighter.HighlightMoveIfComplete(hydrant);
        }

        private void CompleteLevelIfFinished() {
        	// A solved level starts completion; if every hydrant is connected but some cell is
        	// still colourless, a dialog says so instead.
        	if (ManagerUtils.IsLevelComplete()) {
                StartCoroutine(GameManager.Instance.CompleteLevel());
            }
            else if (AchievementManager.Instance.AreAllHydrantsConnected()) {
                DialogManager.Instance.ShowNotAllTilesOccupied();
            }
        }

        #region Helper methods

        /// <summary>
        /// Returns the reverted sequence, which the begin handlers store as the current move.
        /// Reverting to a hole that is followed by another hole moves the index one step on, so the
        /// opposite-side partner stays in the move. In hydrant, tile, hole, hole, tile, reverting
        /// at index 2 keeps up to index 3.
        /// </summary>
        private MoveSequence RevertMoveToSpecifiedElement(MoveSequence moveContainingElement, BoardElementApplied element, bool resetCommonHoles) {
        	int index = moveContainingElement.IndexOfAppliedElement(element);

            if (element.IsHole() && !moveContainingElement.IsElementLast(element)) {
                BoardElementApplied next = moveContainingElement.GetNextElement(element);
                if (next.IsHole()) {
                    index++;
                }
            }

        	if (resetCommonHoles) {
        		return moveContainingElement.RevertMoveToIndex(index);
        	}
        	return moveContainingElement.RevertMoveToIndexWithoutResettingCommonHoles(index);
        }

        private bool IsElementInCurrentMove(BoardElementApplied appliedElement) {
            return _currentMove.IsElementPartOfMove(appliedElement);
        }

        private bool IsCuttingMoveOnHydrantForbidden(BoardElementApplied next) {
        	return next.IsHydrant() && _currentMove.Size() > 2;
        }

        private bool IsLastElementOfCurrentMoveHydrant() {
        	Debug.Log("IsLastElementOfCurrentMoveHydrant() size : " + _currentMove.Size());
        	// Size must exceed one, so a move holding only its starting hydrant does not count as
        	// ended at a hydrant.
        	return _currentMove.Size() > 1 && _currentMove.GetLastAppliedElement().IsHydrant();
        }

        private bool IsLastElementOfCurrentMoveHole() {
            BoardElementApplied lastElement = _currentMove.GetLastAppliedElement();
            return _currentMove.Size() > 1 && lastElement.IsHole();
        }

        /// <summary>
        /// True when the hole ends the paired hydrant's move, which lets the current move join it
        /// in a common hole.
        /// </summary>
        private bool IsNextElementLastElementOfAnotherMove(BoardElementApplied nextElement) {
            BoardElementApplied firstElementOfCurrentMove = _currentMove.GetFirstAppliedElement();
            MoveSequence pairedMove = ManagerUtils.GetPairedMove(firstElementOfCurrentMove);
            bool result = pairedMove.GetLastAppliedElement() == nextElement;
            Debug.Log("IsNextElementLastElementOfAnotherMove: " + result);
            return result;
        }

        private void SetCurrentMoveColor(BubbleColors color) {
            connectionsPainter.CurrentMoveColor = color;
        }

        private bool IsInCurrentMove(BoardElementApplied element) {
			return _currentMove.IsElementPartOfMove(element);
		}
		
		private bool HasTheSameColorAsCurrentMove(BoardElementApplied element) {
			BoardElementApplied firstElement = _currentMove.GetFirstAppliedElement();
			return element.IsSameColor(firstElement);
		}
		
		private bool IsOnSameSideWithCurrentLast(BoardElementApplied element) {
			BoardElementApplied lastElement = _currentMove.GetLastAppliedElement();
			return element.IsOnSameSide(lastElement);
		}

        
        /// <summary>
        /// The painter is given the move before the new element is appended, then the element joins
        /// the move.
        /// </summary>
        private void AddElementToMove(BoardElementApplied nextElement) {
            GeneralUtils.UpdateElementMaterial(nextElement, connectionsPainter.CurrentMoveColor);
            connectionsPainter.UpdateMoveConnections(_currentMove, nextElement);
            _currentMove.AddAppliedElement(nextElement);
            Debug.Log("AddElementToMove() : Size is now " + _currentMove.Size() + ", added : " + nextElement.type);
        }

        private void AddHoleToMove(BoardElementApplied hole) {
            AddElementToMove(hole);
            AddOppositeSideHoleToMove(hole);
        }

        /// <summary>
        /// The opposite hole is coloured and appended without a call to the connections painter.
        /// </summary>
        private void AddOppositeSideHoleToMove(BoardElementApplied hole) {
            BoardElementApplied oppositeHole = GeneralUtils.FindOppositeSideHole(hole);
            GeneralUtils.UpdateElementMaterial(oppositeHole, connectionsPainter.CurrentMoveColor);
            _currentMove.AddAppliedElement(oppositeHole);
        }
    	#endregion
    }
}
