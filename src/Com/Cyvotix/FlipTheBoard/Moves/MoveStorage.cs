/*
 * Stores, for each hydrant, the move sequence that hydrant belongs to, and answers which saved
 * move contains a given board element and which other move of the same colour exists. Keys are
 * matched through MoveKeyComparer, and the colour queries filter keys by BubbleColor before
 * looking at the stored sequences. Init must run before any other call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Cyvotix.FlipTheBoard.Managers;
using Com.Cyvotix.FlipTheBoard.Model;
using Com.Cyvotix.Framework;
using Com.Cyvotix.Framework.Helpers;
using Com.Cyvotix.FlipTheBoard.Utilities;
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.Moves
{
    public class MoveStorage : MonoSingleton<MoveStorage>
    {
        private IDictionary<MoveKey, MoveSequence> _savedMoves;

        public override void Init()
        {
            // Key equality and hashing come from MoveKeyComparer, not from MoveKey itself.
            _savedMoves = new Dictionary<MoveKey, MoveSequence>(new MoveKeyComparer());
            Debug.Log("MoveStorage inited");
        }

        public void ClearStorage()
        {
            _savedMoves.Clear();
        }

        /// <summary>
        /// Saving under a key that compares equal to an existing one overwrites the earlier
        /// sequence.
        /// </summary>
        public void SaveMove(BoardElementApplied hydrant)
        {
            if (!hydrant.IsHydrant())
            {
                throw new ArgumentException("Element must be hydrant");
            }

            MoveKey moveKey = hydrant.CreateMoveKeyFromHydrant();
            _savedMoves[moveKey] = hydrant.MoveElementBelongsTo;
        }

        private bool IsMoveAlreadySaved(MoveKey moveKey)
        {
            return _savedMoves.Keys.Contains(moveKey);
        }

        public MoveSequence GetMoveByKey(MoveKey moveKey)
        {
            return _savedMoves[moveKey];
        }

        /// <summary>
        /// Returns true when any saved move of the same colour contains the element. The first
        /// match found is kept, and a later match replaces it only when the kept move's last
        /// applied element is elementApplied. So with matches A then B, B wins if A ends with the
        /// element; otherwise A stays. The order of matches follows the dictionary's enumeration
        /// order.
        /// </summary>
        public bool RetrieveMoveWithElement(BoardElementApplied elementApplied, out MoveSequence moveWithElement)
        {
            var elementSaved = false;
            moveWithElement = null;
            var sameColorMoveKeys = GetMoveKeysOfSameColor(elementApplied.color);

            foreach (var sameColorMoveKey in sameColorMoveKeys)
            {
                Debug.Log("RetrieveMoveWithElement() - saved move id: " + sameColorMoveKey.ElementId);
                if (_savedMoves[sameColorMoveKey].IsElementPartOfMove(elementApplied))
                {
                    elementSaved = true;
                    if (moveWithElement != null && moveWithElement.GetLastAppliedElement() != elementApplied)
                    {
                        Debug.Log("RetrieveMoveWithElement() - Do not return this move");
                    }
                    else
                    {
                        moveWithElement = _savedMoves[sameColorMoveKey];   
                    }
                }
            }
            Debug.Log("RetrieveMove() - isElementSaved: " + elementSaved);
            return elementSaved;
        }

        /// <summary>
        /// When several other same-colour moves have more than one element, the last one enumerated
        /// is returned; the given key is skipped through MoveKey.Equals.
        /// </summary>
        public bool GetAnotherMove(MoveKey moveKey, out MoveSequence anotherMove)
        {
            var isAnotherMoveExists = false;
            anotherMove = null;

            var sameColorMoveKeys = GetMoveKeysOfSameColor(moveKey.BubbleColor);
            foreach (var sameColorMoveKey in sameColorMoveKeys)
            {
                if (!sameColorMoveKey.Equals(moveKey) && _savedMoves[sameColorMoveKey].Size() > 1)
                {
                    isAnotherMoveExists = true;
                    anotherMove = _savedMoves[sameColorMoveKey];
                }
            }

            return isAnotherMoveExists;
        }

        /// <summary>
        /// The filter runs lazily, so the dictionary must not change while a caller enumerates the
        /// result.
        /// </summary>
        private IEnumerable<MoveKey> GetMoveKeysOfSameColor(BubbleColors color)
        {
            return _savedMoves.Keys.Where(moveKey => moveKey.BubbleColor == color);
        }
    }
}
