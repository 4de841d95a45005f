/*
 * Second tutorial step. It finds the first red hydrant and the front hole, runs the finger hint
 * between them and installs StepFromRedToHoleValidator for the moves. Unlike steps 1 and 4, it
 * leaves the slide area and trajectory markers as they are. The step completes when the move the
 * red hydrant belongs to holds more than one element and ends on a hole.
 */
using System.Collections.Generic;
using Com.Cyvotix.Framework;
using Com.Cyvotix.FlipTheBoard.Managers;
using Com.Cyvotix.FlipTheBoard.Model;
using Com.Cyvotix.FlipTheBoard.UI;
using Com.Cyvotix.FlipTheBoard.Utilities;
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.Tutorial
{
    public class StepFromRedToHoleFront : TutorialStep
    {
        private const string BobMessage = "Swipe to connect red hydrant and hole";
        private const string StepTitle = "STEP 2";

        private GameObject _redHydrant1;
        private GameObject _frontHole;


        public StepFromRedToHoleFront(TutorialManager manager) : base(manager, isRotationAllowed: false) { }


        public override void StartStep()
        {
            // Must come first so that the hydrant and hole fields exist before the finger
            // positions are computed from them.
            base.StartStep();
            DialogManager.Instance.ShowTutorialStep2();
            _tutorialManager.SetFingerMovePositions(_redHydrant1, _frontHole);
            _tutorialManager.SubstituteValidator(new StepFromRedToHoleValidator());
            Debug.Log("Step 2 started");
        }



        protected override void FindRequiredElements()
        {
            List<BoardElementApplied> hydrants = FindUtils.FindAllHydrantsApplied();
            foreach (BoardElementApplied hydrant in hydrants)
            {
                if (TutorialUtils.IsFirstRedHydrant(hydrant))
                {
                    _redHydrant1 = hydrant.gameObject;
                }
            }

            List<BoardElementApplied> holes = FindUtils.FindAllHolesApplied(); 
            foreach (BoardElementApplied hole in holes)
            {
                if (TutorialUtils.IsFrontHole(hole))
                {
                    _frontHole = hole.gameObject;
                }
            }
        }


        public override bool IsTutorialStepComplete()
        {
            BoardElementApplied redHydrantApplied = _redHydrant1.GetComponent<BoardElementApplied>();
            // Example: a move holding the red hydrant and then the front hole has Size() 2, which
            // passes the > 1 test. Its last applied element is a hole, so the step is complete.
            // The hydrant alone gives Size() 1 and fails.
            return IsMoveStarted(redHydrantApplied) && IsLastElementHole(redHydrantApplied);
        }

        private bool IsMoveStarted(BoardElementApplied hydrant)
        {
            // True when the move holds more than just the hydrant itself.
            return hydrant.MoveElementBelongsTo.Size() > 1;
        }

        private bool IsLastElementHole(BoardElementApplied hydrant)
        {
            BoardElementApplied lastElement = hydrant.MoveElementBelongsTo.GetLastAppliedElement();
            return lastElement.IsHole();
        }
    }
}
