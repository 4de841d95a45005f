/*
 * Last tutorial step, run after the board has been flipped. It points the finger from the rear
 * hole to the second red hydrant and allows only moves that begin at a red hole on the rear side.
 * It hides the slide area again and shows the trajectory markers that the flip step turned off.
 * The step, and with it the tutorial, ends when the whole level is complete.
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
    public class StepFinishRedMove : TutorialStep
    {
        private const string BobMessage = "Connect hole and red hydrant";
        private const string StepTitle = "STEP 4";

        private GameObject _holeRear;
        private GameObject _redHydrant2;


        public StepFinishRedMove(TutorialManager manager) : base(manager, isRotationAllowed: false) { }


        public override void StartStep()
        {
            // Must come first so that the hole and hydrant fields are set before the finger
            // positions are computed from them.
            base.StartStep();
            _tutorialManager.DisableSlideArea();
            _tutorialManager.EnableTrajectory();
            _tutorialManager.SetFingerMovePositions(_holeRear, _redHydrant2);
            DialogManager.Instance.ShowTutorialStep4();
            _tutorialManager.SubstituteValidator(new StepFinishRedMoveValidator());
        }


        protected override void FindRequiredElements()
        {
            List<BoardElementApplied> hydrants = FindUtils.FindAllHydrantsApplied();
            foreach (BoardElementApplied hydrant in hydrants)
            {
                if (TutorialUtils.IsSecondRedHydrant(hydrant))
                {
                    _redHydrant2 = hydrant.gameObject;
                }
            }

            List<BoardElementApplied> holes = FindUtils.FindAllHolesApplied(); 
            // Any hole not on the front counts as the rear one; if several qualify, the last in
            // the list is used.
            foreach (BoardElementApplied hole in holes)
            {
                if (!TutorialUtils.IsFrontHole(hole))
                {
                    _holeRear = hole.gameObject;
                }
            }
        }


        public override bool IsTutorialStepComplete()
        {
            return ManagerUtils.IsLevelComplete();
        }
    }
}
