/*
 * Holds the ordered elements of one move; the first element supplies the move's color and key, and
 * new steps are appended at the end. Clearing and reverting destroy each dropped element's
 * connection and reset non-hydrant elements. The WithoutResettingCommonHoles variants instead skip
 * hydrants, leave the last element untouched and only strip the before-last element's connection.
 * Accessors that read a position throw InvalidOperationException when the move is too short.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using System;

using Com.Cyvotix.FlipTheBoard.Model;
using Com.Cyvotix.FlipTheBoard.Utilities;

namespace Com.Cyvotix.FlipTheBoard.Moves
{
	public class MoveSequence : IEnumerable
	{
		private List<BoardElementApplied> _appliedElements;

		public MoveSequence()
		{
			_appliedElements = new List<BoardElementApplied>();
		}

		/// <summary>
		/// Yields elements in the order they were added, first element first.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return _appliedElements.GetEnumerator();
		}

        
		public void AddAppliedElement(BoardElementApplied appliedElement)
		{
			Debug.Log("AddAppliedElement() - id: " + appliedElement.id);
			_appliedElements.Add(appliedElement);
		}

        public BoardElementApplied GetFirstAppliedElement()
        {
            if (_appliedElements.Count > 0)
            {
                return _appliedElements[0];
            }
            throw new InvalidOperationException("GetFirstAppliedElement(). Cannot get first element because MoveSequence is empty.");
        }

		public BoardElementApplied GetLastAppliedElement()
		{
			if (_appliedElements.Count > 0)
			{
                return _appliedElements[_appliedElements.Count - 1];
			}
            throw new InvalidOperationException("GetLastAppliedElement(). Cannot get last element because MoveSequence is empty.");
		}

        public BoardElementApplied GetBeforeLastAppliedElement()
        {
            if (_appliedElements.Count > 1)
            {
                return _appliedElements[_appliedElements.Count - 2];
            }
            throw new InvalidOperationException("GetBeforeLastAppliedElement(). Move must contain at least two elements.");
        }

        /// <summary>
        /// Returns the element directly after the given one; asking for the successor of the last
        /// element throws.
        /// </summary>
        public BoardElementApplied GetNextElement(BoardElementApplied elementApplied)
        {
            if (!IsElementLast(elementApplied))
            {
                int currentIndex = IndexOfAppliedElement(elementApplied);
                return _appliedElements[currentIndex + 1];
            }
            throw new InvalidOperationException("GetLastAppliedElement(). Cannot get last element because MoveSequence is empty.");
        }

		public BubbleColors GetMoveColor()
		{
			return GetFirstAppliedElement().color;
		}

        /// <summary>
        /// Throws on an empty move, since it reads the last element.
        /// </summary>
        public bool IsElementLast(BoardElementApplied appliedElement)
        {
            return appliedElement == GetLastAppliedElement();
        }

		/// <summary>
		/// Built from the first element's id, color and side; throws when the move is empty.
		/// </summary>
		public MoveKey GetMoveKey()
		{
			BoardElementApplied hydrant = GetFirstAppliedElement();
			return new MoveKey(hydrant.id, hydrant.color, hydrant.side);
		}

		public bool IsEmpty()
		{
			return _appliedElements.Count == 0;
		}

		public int Size()
		{
			return _appliedElements.Count;
		}

		public bool IsElementPartOfMove(BoardElementApplied appliedElement)
		{
			Debug.Log("IsElementPartOfMove() : " + _appliedElements.Contains(appliedElement));
			return _appliedElements.Contains(appliedElement);
		}


		public int IndexOfAppliedElement(BoardElementApplied appliedElement)
		{
			return _appliedElements.IndexOf(appliedElement);
		}

		//clear whole move
		public MoveSequence ClearMove()
		{
			// Hydrants lose their connection but keep state and color; every other element is
			// reset as well. The instance is returned for chaining.
			for (int i = 0; i < _appliedElements.Count; i++)
			{
				BoardElementApplied elementToReset = _appliedElements[i];
				elementToReset.DestroyElementConnection();
				if (!elementToReset.IsHydrant())
				{
                    GeneralUtils.ResetElementStateAndColor(elementToReset);
				}
			}
            _appliedElements.Clear();
			return this;
		}

		public MoveSequence ClearMoveWithoutResettingCommonHoles()
		{
            Debug.Log("ClearMoveWithoutResetingCommonConnectors() : clearing move");
            int lastElementIndex = _appliedElements.Count - 1;
            int beforeLastElementIndex = _appliedElements.Count - 2;
			// Example with five elements [hydrant, a, b, c, d]: the hydrant is skipped, a and b
			// are reset and lose connections, c (index 3) only loses its connection, d keeps
			// everything; the list is emptied anyway.
			for (int i = 0; i < _appliedElements.Count; i++)
			{
				BoardElementApplied elementToReset = _appliedElements[i];

				if (elementToReset.IsHydrant())
				{
					Debug.Log("ClearMoveWithoutResetingCommonConnectors() : Element is colorful bubble, not reseting");
					continue;
				}

                // Checked before the last-index test; in a one-element move this index is -1 and
                // never matches.
                if (i == beforeLastElementIndex)
                {
                    Debug.Log("ClearMoveWithoutResetingCommonConnectors() : Element is before last connector, destroying connection");
                    elementToReset.DestroyElementConnection();
                    continue;
                }
                
				if (i == lastElementIndex)
				{
					Debug.Log("ClearMoveWithoutResetingCommonConnectors() : Element is last connector, not reseting");
					continue;
				}
                GeneralUtils.ResetElementStateAndColor(elementToReset);
                elementToReset.DestroyElementConnection();
			}
            _appliedElements.Clear();
            return this;
		}

		//revert move to some steup index from Undo Manager
		public MoveSequence RevertMoveToIndex(int elementIndex)
		{
			Debug.Log("RevertMoveToIndex() :" + elementIndex);
			// Only indexes above elementIndex are touched, so elementIndex itself stays in the
			// move.
			for (int i = 0; i < _appliedElements.Count; i++)
			{
				if (i > elementIndex)
				{
					BoardElementApplied elementToReset = _appliedElements[i];
					elementToReset.DestroyElementConnection();
					if (!elementToReset.IsHydrant())
					{
					    GeneralUtils.ResetElementStateAndColor(elementToReset);
					}
				}
			}
            // elementIndex must lie from -1 to Count - 1: -1 empties the list, while larger values
            // hand RemoveRange a negative count and it throws.
            RemoveElementsFromList(elementIndex);
			return this;
		}

        public MoveSequence RevertMoveToIndexWithoutResettingCommonHoles(int elementIndex)
        {
            Debug.Log("RevertMoveToIndexWithoutResetingCommonConnectors() :" + elementIndex);
            // Computed from the whole list, not from elementIndex. Example with five elements and
            // elementIndex 1: index 2 is reset, index 3 only loses its connection, index 4 is left
            // alone, then indexes 2 to 4 are removed.
            int lastElementIndex = _appliedElements.Count - 1;
            int beforeLastElementIndex = _appliedElements.Count - 2;
            for (int i = 0; i < _appliedElements.Count; i++)
            {
                if (i > elementIndex)
                {
                    BoardElementApplied elementToReset = _appliedElements[i];
                    if (elementToReset.IsHydrant())
                    {
                        Debug.Log("RevertMoveToIndexWithoutResetingCommonConnectors() : Element is colorful bubble, not reseting");
                        continue;
                    }
                    
                    if (i == beforeLastElementIndex)
                    {
                        Debug.Log("RevertMoveToIndexWithoutResetingCommonConnectors() : Element is before last connector, destroying connection");
                        elementToReset.DestroyElementConnection();
                        continue;
                    }

                    if (i == lastElementIndex)
                    {
                        Debug.Log("RevertMoveToIndexWithoutResetingCommonConnectors() : Element is last connector, not reseting");
                        continue;
                    }
                    GeneralUtils.ResetElementStateAndColor(elementToReset);
                    elementToReset.DestroyElementConnection();
                }
            }
            RemoveElementsFromList(elementIndex);
            return this;
        }

		//reset move to last occupied Hole
		public void ResetMoveToLastConnector()
		{
			bool hasHole = false;
			// Scans from the end so the most recent hole wins. Example: [hydrant, a, hole, b, c]
			// reverts to index 2, resetting and removing b and c; a move that already ends in a
			// hole loses nothing.
			for (int i = _appliedElements.Count - 1; i >= 0; i--)
			{
				Debug.Log("ResetMoveToLastConnector() : " + _appliedElements[i].id);
				BoardElementApplied element = _appliedElements[i];
				if (element.IsHole())
				{
					RevertMoveToIndex(i);
					hasHole = true;
					break;
				}
			}

			// With no hole anywhere the move is cleared completely.
			if (!hasHole)
			{
				ClearMove();
			}
		}


        private void RemoveElementsFromList(int elementIndex)
        {
            // Keeps indexes 0 to elementIndex. Example: Count 6 and elementIndex 2 give
            // RemoveRange(3, 3).
            int index = elementIndex + 1;
            int count = _appliedElements.Count - index;
            _appliedElements.RemoveRange(index, count);
            Debug.Log("RemoveElementsFromList() : Move size now = " + _appliedElements.Count);
        }

        public void Highlight(BubbleColors color)
        {
        }
	}
}
