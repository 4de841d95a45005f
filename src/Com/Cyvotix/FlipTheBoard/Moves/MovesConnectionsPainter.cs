/*
 * Helpers that turn the ids of consecutive move elements into step directions and paint tube
 * pieces. Ids are read as a row-major grid with BoardSize ids per row, so a difference of
 * BoardSize is vertical and a difference of one is horizontal, with left and right swapped on the
 * Rear side. GetMoveDirections packs the step into the last element and the step out of it into a
 * TwoDirectionDicKey, which TwoDirectionDicKeyComparer compares field by field.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Com.Cyvotix.FlipTheBoard.Model;
using Com.Cyvotix.Framework;
using Com.Cyvotix.FlipTheBoard.Managers;
using Com.Cyvotix.FlipTheBoard.Storage;
using System;
using Com.Cyvotix.FlipTheBoard.Moves;
using Com.Cyvotix.FlipTheBoard.Utilities;

namespace Com.Cyvotix.FlipTheBoard.Moves
{
    public static class TubeUtils
    {
        public static MoveDirections DefineMoveStepDirection(BoardElementApplied elementFrom, BoardElementApplied elementTo)
        {
            MoveDirections direction = MoveDirections.Undefined;

            // Example with board size 5: 7 to 12 is Down, 12 to 7 is Up, and 7 to 8 is ToRight on
            // the Normal side but ToLeft on Rear.
            int boardSize = MonoSingleton<GameManager>.Instance.CurrentGameLevel.BoardSize;
            int idFrom = elementFrom.id;
            int idTo = elementTo.id;
            if (IsMoveTopToDown(idFrom, idTo, boardSize))
            {
                direction = MoveDirections.Down;
            }
            else if (IsMoveDownToTop(idFrom, idTo, boardSize))
            {
                direction = MoveDirections.Up;
            }
            else if (IsMoveLeftToRight(idFrom, idTo, elementTo.side))
            {
                direction = MoveDirections.ToRight;
            }
            else if (IsMoveRightToLeft(idFrom, idTo, elementTo.side))
            {
                direction = MoveDirections.ToLeft;
            }
            // Any pair that is neither one row apart nor one id apart throws, so callers must pass
            // elements exactly one step apart.
            if (direction == MoveDirections.Undefined)
            {
                throw new InvalidOperationException("DefineMoveStepDirection() : Direction is undefined");
            }
            return direction;
        }

        private static bool IsMoveTopToDown(int fromId, int toId, int boardSize)
        {
            return toId - fromId == boardSize;
        }

        private static bool IsMoveDownToTop(int fromId, int toId, int boardSize)
        {
            return fromId - toId == boardSize;
        }

        private static bool IsMoveLeftToRight(int fromId, int toId, BoardSides side)
        {
            bool isLeftToRight = false;
            // Only the destination element's side is consulted; on Rear the id must fall by one to
            // count as moving right.
            if (side == BoardSides.Normal)
            {
                if (toId == fromId + 1)
                {
                    isLeftToRight = true;
                }
            }
            else if (side == BoardSides.Rear)
            {
                if (toId == fromId - 1)
                {
                    isLeftToRight = true;
                }
            }
            return isLeftToRight;
        }
        
        private static bool IsMoveRightToLeft(int fromId, int toId, BoardSides side)
        {
            bool isRightToLeft = false;
            if (side == BoardSides.Normal)
            {
                if (toId == fromId - 1)
                {
                    isRightToLeft = true;
                }
            }
            else if (side == BoardSides.Rear)
            {
                if (toId == fromId + 1)
                {
                    isRightToLeft = true;
                }
            }
            return isRightToLeft;
        }

		public static void UpdateConnectionColor(Transform connection, BubbleColors color)
        {
            // Sets one material on the tube's renderer and on each direct child; deeper
            // descendants are left as they are, and each of these objects needs a renderer.
            Material material = MonoSingleton<MaterialStorage>.Instance.GetElementMaterial(color);
            connection.renderer.material = material;
            for (int i = 0; i < connection.childCount; i++)
            {
                Transform child = connection.GetChild(i);
                child.renderer.material = material;
            }
        }

        //If only first element is applied, return default tag - "StraightTube", else current incoming tube tag
        public static string GetConnectionElementTag(BoardElementApplied element)
        {
            // UpdatePreviousConnection passes this tag to TubeStorage to choose the replacement
            // piece.
            string tag = "StraightTube";
            if (element.IncomingTube != null)
            {
                tag = element.IncomingTube.gameObject.tag;
            }
            return tag;
        }


        public static TwoDirectionDicKey GetMoveDirections(MoveSequence currentMove, BoardElementApplied nextElement)
        {
			MoveDirections firstDirection = MoveDirections.Undefined;
			MoveDirections secondDirection = MoveDirections.Undefined;
            BoardElementApplied lastAppliedElement = currentMove.GetLastAppliedElement();

            // Requires a non-empty move and a nextElement one step from the last element, or
            // DefineMoveStepDirection throws.
            secondDirection = TubeUtils.DefineMoveStepDirection(lastAppliedElement, nextElement);
            if (currentMove.Size() > 1)
            {
                BoardElementApplied previousElement = currentMove.GetBeforeLastAppliedElement();
                // FirstDirection stays Undefined for a one-element move or when the last two
                // entries share an id. Example with board size 5 on the Normal side: ids 6 and 7,
                // then next 12, give FirstDirection ToRight and SecondDirection Down.
                if (previousElement.id != lastAppliedElement.id)
                {
                    firstDirection = TubeUtils.DefineMoveStepDirection(previousElement, lastAppliedElement);
                }
            }
            return new TwoDirectionDicKey(firstDirection, secondDirection);
        }
	}

    /// <summary>
    /// Ordered pair of steps: (ToRight, Down) and (Down, ToRight) are different keys.
    /// </summary>
    public struct TwoDirectionDicKey
    {
        private readonly MoveDirections _firstDirection;
        private readonly MoveDirections _secondDirection;

        public TwoDirectionDicKey(MoveDirections firstDirection, MoveDirections secondDirection)
        {
            _firstDirection = firstDirection;
            _secondDirection = secondDirection;
        }

        public MoveDirections FirstDirection
        {
            get
            {
                return _firstDirection;
            }
        }

        public MoveDirections SecondDirection
        {
            get
            {
                return _secondDirection;
            }
        }
    }


    public class TwoDirectionDicKeyComparer : IEqualityComparer<TwoDirectionDicKey>
    {
        public bool Equals(TwoDirectionDicKey first, TwoDirectionDicKey second)
        {
            return first.FirstDirection == second.FirstDirection && first.SecondDirection == second.SecondDirection;
        }

        public int GetHashCode(TwoDirectionDicKey key)
        {
            // Ordered combination: hash = 16337 + 31 × first + second using the enums' underlying
            // values, so swapped pairs hash differently unless both directions match.
            int hash = 17;
            hash = hash * 31 + (int)key.FirstDirection;
            hash = hash * 31 + (int)key.SecondDirection;
            return hash;
        }
    }
}
