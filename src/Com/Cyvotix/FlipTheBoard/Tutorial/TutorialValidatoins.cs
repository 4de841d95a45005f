/*
 * Move validators that restrict the player to the single move each tutorial step expects. Each one
 * wraps its own GameMoveValidator: the step-specific checks on the starting element run first, and
 * only if they all pass do the normal game rules decide. Elements after the first are judged by
 * the normal rules alone. The flip-board validator rejects every move.
 */
using Com.Cyvotix.FlipTheBoard.Model;
using Com.Cyvotix.FlipTheBoard.Moves;

namespace Com.Cyvotix.FlipTheBoard.Tutorial
{

    public class AbstractTutorialMoveValidator
    {
        protected readonly GameMoveValidator _moveValidator;
        public AbstractTutorialMoveValidator()
        {
            _moveValidator = new GameMoveValidator();
        }
    }


    public class StepConnectTwoGreenValidator : AbstractTutorialMoveValidator, IMoveValidator
    {

        public StepConnectTwoGreenValidator() { /* default constructor */ }

        public bool IsInitialMoveValid(BoardElementApplied initialElementApplied)
        {
            bool isHydrant = initialElementApplied.IsHydrant();
            bool isColorGreen = initialElementApplied.color == BubbleColors.Green;
            // Besides being a green hydrant, the element must have id 0, so any other green
            // hydrant is refused as a start.
            bool isTutorialHydrant = initialElementApplied.id == TutorialUtils.GreenHydrantId1;

            return isHydrant && isColorGreen && isTutorialHydrant && _moveValidator.IsInitialMoveValid(initialElementApplied);
        }

        public bool IsSubsequentMoveValid(BoardElementApplied nextElement)
        {
            return _moveValidator.IsSubsequentMoveValid(nextElement);
        }
    }


    public class StepFinishRedMoveValidator : AbstractTutorialMoveValidator, IMoveValidator
    {
        public StepFinishRedMoveValidator() { /* default constructor */ }

        public bool IsInitialMoveValid(BoardElementApplied initialElementApplied)
        {
            bool isHole = initialElementApplied.IsHole();
            bool isColorRed = initialElementApplied.color == BubbleColors.Red;
            // The move must begin at a red hole on the rear side, the side shown after the flip
            // step.
            bool isRearHole = initialElementApplied.side == BoardSides.Rear;
            return isHole && isColorRed && isRearHole && _moveValidator.IsInitialMoveValid(initialElementApplied);
        }

        public bool IsSubsequentMoveValid(BoardElementApplied nextElement)
        {
            return _moveValidator.IsSubsequentMoveValid(nextElement);
        }
    }


    public class StepFlipBoardValidator : AbstractTutorialMoveValidator, IMoveValidator
    {
        public StepFlipBoardValidator() { /* default constructor */ }


        public bool IsInitialMoveValid(BoardElementApplied initialElementApplied)
        {
            // Refusing every start means no connection can be drawn during this step; only
            // rotating the board is left.
            return false;
        }

        public bool IsSubsequentMoveValid(BoardElementApplied nextElement)
        {
            return false;
        }
    }
}
