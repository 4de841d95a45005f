/*
 * Decides whether a hydrant can exit toward one neighbouring tile. The abstract base first asks
 * the subclass whether the neighbour lies off the board. It then fetches the neighbour from the
 * front or rear dictionary that matches the hydrant's side, and treats it as open unless it is a
 * hydrant or an obstacle. The four subclasses differ only in how they find the neighbour id
 * through PathUtils, which returns -1 when there is none. Board size is read from GameManager's
 * current level at construction, so each validator stays bound to the level loaded when it was
 * built.
 */
using System;
using System.Collections.Generic;
using Com.Cyvotix.Framework;
using Com.Cyvotix.FlipTheBoard.Managers;

namespace Com.Cyvotix.FlipTheBoard.Model
{
    public abstract class AbstractExitValidator
    {
        /// <summary>
        /// Keyed by element id; the same id is looked up on both sides.
        /// </summary>
        protected readonly Dictionary<int, BoardElementApplied> _frontElements;
        protected readonly Dictionary<int, BoardElementApplied> _rearElements;
        protected int _boardSize;

        public AbstractExitValidator(Dictionary<int, BoardElementApplied> frontElements,
            Dictionary<int, BoardElementApplied> rearElements)
        {
            _frontElements = frontElements;
            _rearElements = rearElements;
            _boardSize = MonoSingleton<GameManager>.Instance.CurrentGameLevel.BoardSize;
        }

        /// <summary>
        /// A neighbour that is a free tile or a hole gives true; another hydrant, an obstacle or
        /// the board edge gives false. The off-board case is checked first, so GetAdjacentElement
        /// is never reached here with an id of -1.
        /// </summary>
        public bool IsDirectionValid(BoardElementApplied hydrant)
        {
            if (IsMoveOutOfBoard(hydrant))
            {
                return false;
            }
            BoardElementApplied adjacentElement = GetAdjacentElement(hydrant);
            return IsAdjacentOpen(adjacentElement);

        }

        private bool IsAdjacentOpen(BoardElementApplied adjacent)
        {
            // Only hydrants and obstacles block; every other element type counts as open.
            return adjacent.IsHydrant() ? false : IsNotObstacle(adjacent);
        }


        private bool IsNotObstacle(BoardElementApplied adjacent)
        {
            return adjacent.IsObstacle() ? false : true;
        }

        protected abstract bool IsMoveOutOfBoard(BoardElementApplied hydrant);

        protected abstract BoardElementApplied GetAdjacentElement(BoardElementApplied hydrant);
    }

    public class DownExitValidator : AbstractExitValidator
    {
        public DownExitValidator(Dictionary<int, BoardElementApplied> frontElements,
            Dictionary<int, BoardElementApplied> rearElements) : base(frontElements, rearElements)
        {
        }


        protected override bool IsMoveOutOfBoard(BoardElementApplied hydrant)
        {
            return PathUtils.GetElementBelowId(hydrant.id, _boardSize) == -1;
        }

        protected override BoardElementApplied GetAdjacentElement(BoardElementApplied hydrant)
        {
            // Repeats the off-board check, so a call for an edge hydrant throws instead of looking
            // up key -1.
            if (IsMoveOutOfBoard(hydrant))
            {
                throw new InvalidOperationException("Move below is out of board");
            }

            int elementBelowId = PathUtils.GetElementBelowId(hydrant.id, _boardSize);
            // The front dictionary is indexed before the side is checked, so it must hold the
            // neighbour id even for a rear hydrant.
            BoardElementApplied elementBelow = _frontElements[elementBelowId];
            if (hydrant.IsRear())
            {
                elementBelow = _rearElements[elementBelowId];
            }

            return elementBelow;
        }
    }

    public class LeftExitValidator : AbstractExitValidator
    {
        public LeftExitValidator(Dictionary<int, BoardElementApplied> frontElements,
            Dictionary<int, BoardElementApplied> rearElements) : base (frontElements, rearElements)
        {
        }

        protected override bool IsMoveOutOfBoard(BoardElementApplied hydrant)
        {
            return GetElementToLeftId(hydrant) == -1;
        }

        protected override BoardElementApplied GetAdjacentElement(BoardElementApplied hydrant)
        {
            if (IsMoveOutOfBoard(hydrant))
            {
                throw new InvalidOperationException("Move below is out of board");
            }

            int elementLeftId = GetElementToLeftId(hydrant);
            BoardElementApplied elementLeft = _frontElements[elementLeftId];
            if (hydrant.IsRear())
            {
                elementLeft = _rearElements[elementLeftId];
            }

            return elementLeft;
        }

        /// <summary>
        /// Left and right use separate PathUtils functions for front and rear ids, while up and
        /// down use one function for both sides.
        /// </summary>
        private int GetElementToLeftId(BoardElementApplied hydrant)
        {
            int elementLeftId = PathUtils.GetElementToLeftIdFront(hydrant.id, _boardSize);
            if (hydrant.IsRear())
            {
                elementLeftId = PathUtils.GetElementToLeftIdRear(hydrant.id, _boardSize);
            }
            return elementLeftId;
        }
    }

    public class RightExitValidator : AbstractExitValidator
    {
        public RightExitValidator(Dictionary<int, BoardElementApplied> frontElements,
            Dictionary<int, BoardElementApplied> rearElements) : base(frontElements, rearElements)
        {
        }


        protected override bool IsMoveOutOfBoard(BoardElementApplied hydrant)
        {
            return GetElementToRightId(hydrant) == -1;
        }

        protected override BoardElementApplied GetAdjacentElement(BoardElementApplied hydrant)
        {

            if (IsMoveOutOfBoard(hydrant))
            {
                throw new InvalidOperationException("Move below is out of board");
            }
            int elementRightId = GetElementToRightId(hydrant);
            BoardElementApplied elementRight = _frontElements[elementRightId];
            if (hydrant.IsRear())
            {
                elementRight = _rearElements[elementRightId];
            }

            return elementRight;
        }

        /// <summary>
        /// Uses the same front and rear split as the left validator.
        /// </summary>
        private int GetElementToRightId(BoardElementApplied hydrant)
        {
            int elementRightId = PathUtils.GetElementToRightIdFront(hydrant.id, _boardSize);
            if (hydrant.IsRear())
            {
                elementRightId = PathUtils.GetElementToRightIdRear(hydrant.id, _boardSize);
            }
            return elementRightId;
        }
    }

    public class UpExitValidator : AbstractExitValidator
    {
        public UpExitValidator(Dictionary<int, BoardElementApplied> frontElements,
            Dictionary<int, BoardElementApplied> rearElements) : base(frontElements, rearElements)
        {
        }


        protected override bool IsMoveOutOfBoard(BoardElementApplied hydrant)
        {
            return PathUtils.GetElementAboveId(hydrant.id, _boardSize) == -1;
        }

        protected override BoardElementApplied GetAdjacentElement(BoardElementApplied hydrant)
        {

            if (IsMoveOutOfBoard(hydrant))
            {
                throw new InvalidOperationException("Move above is out of board");
            }
            int elementAboveId = PathUtils.GetElementAboveId(hydrant.id, _boardSize);
            // Logs the neighbour id, hydrant id and board size on every lookup.
            UnityEngine.Debug.Log("ad id: " + elementAboveId + "hydrant id: " + hydrant.id +"board size: " + _boardSize);
            
            BoardElementApplied elementAbove = _frontElements[elementAboveId];
            if (hydrant.IsRear())
            {
                elementAbove = _rearElements[elementAboveId];
            }

            return elementAbove;
        }
    }
}
