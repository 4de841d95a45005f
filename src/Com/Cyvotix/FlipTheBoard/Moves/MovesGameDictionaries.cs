/*
 * Identifies a move by its starting element's id, color and board side, as MoveSequence.GetMoveKey
 * builds it. MoveKeyComparer treats two keys as equal only when all three fields match.
 */
using UnityEngine;
using System.Collections;
using Com.Cyvotix.FlipTheBoard.Model;
using System.Collections.Generic;

namespace Com.Cyvotix.FlipTheBoard.Moves
{
    public struct MoveKey
    {
        private readonly int _elementId;
        private readonly BubbleColors _bubbleColor;
        private readonly BoardSides _side;
        public MoveKey(int elementId, BubbleColors color, BoardSides side)
        {
            _elementId = elementId;
            _bubbleColor = color;
            _side = side;
        }

        public int ElementId
        {
            get
            {
                return _elementId;
            }
        }

        public BubbleColors BubbleColor
        {
            get
            {
                return _bubbleColor;
            }
        }

        public BoardSides Side
        {
            get
            {
                return _side;
            }
        }
    }

    public class MoveKeyComparer : IEqualityComparer<MoveKey>
    {
        public bool Equals(MoveKey first, MoveKey second)
        {
            return first.ElementId == second.ElementId && first.BubbleColor == second.BubbleColor && first.Side == second.Side;
        }

        public int GetHashCode(MoveKey moveKey)
        {
             int hash = 17;
            // Example: id 12 gives 517979 + 31 × color + side using the enums' underlying values;
            // large ids wrap around in the default unchecked context.
            hash = hash * 31 + moveKey.ElementId;
            hash = hash * 31 + (int)moveKey.BubbleColor;
            hash = hash * 31 + (int)moveKey.Side;
            return hash;
       }
    }
}
