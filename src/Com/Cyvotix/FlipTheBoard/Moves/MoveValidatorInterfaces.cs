/*
 * Directions of a move step, and the rules a move must pass: the whole-move validator asked by the
 * input handler, and the single checks it combines for the first and for each later element.
 */
using Com.Cyvotix.FlipTheBoard.Model;

namespace Com.Cyvotix.FlipTheBoard.Moves
{
    public enum MoveDirections
    {
        Undefined,
        Up,
        Down,
        ToLeft,
        ToRight
    }

    public interface IMoveValidator
    {
        bool IsInitialMoveValid(BoardElementApplied initial);
        bool IsSubsequentMoveValid(BoardElementApplied next);
    }

    public interface IInitialStepValidator
    {
        bool IsMoveImpossible(BoardElementApplied element);
    }

    public interface ISubsequentStepValidator
    {
        bool IsMoveImpossible(BoardElementApplied last, BoardElementApplied next);
    }
}
