/*
 * Tutorial move validator that narrows the general rules to one step. A move may start only on the
 * red hydrant whose id is TutorialUtils.RedHydrantId2, and it may continue only while the move's
 * last element is red. Every accepted case is then also checked by the inherited _moveValidator.
 */
using Com.Cyvotix.FlipTheBoard.Managers;
using Com.Cyvotix.FlipTheBoard.Model;
using Com.Cyvotix.FlipTheBoard.Moves;
using Com.Cyvotix.Framework;

namespace Com.Cyvotix.FlipTheBoard.Tutorial {
    public class StepFromRedToHoleValidator : AbstractTutorialMoveValidator, IMoveValidator {

        public bool IsInitialMoveValid(BoardElementApplied initialElementApplied)
        {
            var isRed = initialElementApplied.color == BubbleColors.Red;
            // Only the id is compared here; the board side is not checked.
            var isSecondRedHydrant = initialElementApplied.id == TutorialUtils.RedHydrantId2;
            
            return (initialElementApplied.IsHydrant() && isRed && isSecondRedHydrant) && 
                _moveValidator.IsInitialMoveValid(initialElementApplied);
        }

        public bool IsSubsequentMoveValid(BoardElementApplied nextElement)
        {
            var lastElement = MoveManager.Instance.GetLastElementOfCurrentMove();

            if (lastElement.color != BubbleColors.Red)
            {
                return false;
            }

            return _moveValidator.IsSubsequentMoveValid(nextElement);
        }
    }

}
