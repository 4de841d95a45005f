/*
 * Decides whether a touched element may start a move or extend the current one by running fixed
 * lists of rule objects. Each rule answers IsMoveImpossible, and GameMoveValidator accepts the
 * element only when no rule in its list returns true, stopping at the first that does. Subsequent
 * rules compare the candidate with the last element of the current move, fetched from MoveManager.
 */
using System.Collections.Generic;
using UnityEngine;
using Com.Cyvotix.FlipTheBoard.Managers;
using Com.Cyvotix.FlipTheBoard.Model;
using Com.Cyvotix.FlipTheBoard.Utilities;
using Com.Cyvotix.Framework;

namespace Com.Cyvotix.FlipTheBoard.Moves
{
    public class GameMoveValidator : IMoveValidator
    {
        private readonly IList<IInitialStepValidator> _initialStepValidations;
        private readonly IList<ISubsequentStepValidator> _subsequentStepValidations;

        public GameMoveValidator()
        {
            // A start is refused on an obstacle, a colorless free tile or an unoccupied hole.
            var initialValidators = new List<IInitialStepValidator>();
            initialValidators.Add(new InitialObstacleValidator());
            initialValidators.Add(new FreeTileValidator());
            initialValidators.Add(new FreeHoleValidator());
            _initialStepValidations = initialValidators;

            // A step is refused onto an obstacle, a non-adjacent element, the element the move
            // already ends on, or a colorful element of another color.
            var subsequentValidators = new List<ISubsequentStepValidator>();
            subsequentValidators.Add(new SubsequentObstacleValidator());
            subsequentValidators.Add(new AdjacencyValidator());
            subsequentValidators.Add(new SameElementValidator());
            subsequentValidators.Add(new NextElementSameColorValidator());
            _subsequentStepValidations = subsequentValidators;
        }


        public bool IsInitialMoveValid(BoardElementApplied initial)
        {
            foreach (var validator in _initialStepValidations)
            {
                if (validator.IsMoveImpossible(initial))
                {
                    return false;
                }
            }
            return true;
        }

        public bool IsSubsequentMoveValid(BoardElementApplied next)
        {
            // Every subsequent rule is checked against this element.
            BoardElementApplied last = MonoSingleton<MoveManager>.Instance.GetLastElementOfCurrentMove();
            foreach (var validator in _subsequentStepValidations)
            {
                if (validator.IsMoveImpossible(last, next))
                {
                    return false;
                }
            }
            Debug.Log("Subsequent move is valid");
            return true;
        }

    }

    public class FreeHoleValidator : IInitialStepValidator
    {
        public bool IsMoveImpossible(BoardElementApplied element)
        {
            Debug.Log("Initial move not valid : Free Hole");
            return element.IsUnoccupiedHole();
        }
    }

    public class FreeTileValidator : IInitialStepValidator
    {
        public bool IsMoveImpossible(BoardElementApplied element)
        {
            Debug.Log("Initial move not valid : Free Tile");
            return element.IsColorlessFreeTile();
        }
    }

    public class InitialObstacleValidator : IInitialStepValidator
    {
        public bool IsMoveImpossible(BoardElementApplied element)
        {
            Debug.Log("Initial move not valid : Obstacle");
            return element.IsObstacle();
        }
    }

    public class AdjacencyValidator : ISubsequentStepValidator
    {
        public bool IsMoveImpossible(BoardElementApplied last, BoardElementApplied next)
        {
            // Adjacency is judged from the two ids and the board size of the current level.
            return !GeneralUtils.AreElementsAdjacent(last.id, next.id, MonoSingleton<GameManager>.Instance.CurrentGameLevel.BoardSize);
        }
    }

    public class NextElementSameColorValidator : ISubsequentStepValidator
    {
        public bool IsMoveImpossible(BoardElementApplied last, BoardElementApplied next)
        {
            // Holes are exempt even when colorful. Example: last blue and next a red non-hole
            // element give true and the step is refused; a red hole is allowed, and an element
            // that is not colorful passes this rule.
            return next.IsColorful() && !next.IsSameColor(last) && !next.IsHole();
        }
    }

    public class SameElementValidator : ISubsequentStepValidator
    {
        public bool IsMoveImpossible(BoardElementApplied last, BoardElementApplied next)
        {
            // Rejects a step onto the element the move already ends on; compared with ==.
            return last == next;
        }
    }

    public class SubsequentObstacleValidator : ISubsequentStepValidator
    {
        public bool IsMoveImpossible(BoardElementApplied last, BoardElementApplied next)
        {
            return next.IsObstacle();
        }
    }
}
