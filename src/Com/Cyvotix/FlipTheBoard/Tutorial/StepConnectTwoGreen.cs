/*
 * First tutorial step. It locates the two green hydrants, points the finger hint from one to the
 * other, and swaps in a validator that lets a move start only from the tutorial's green hydrant.
 * The slide area is hidden, so the board cannot be rotated. The step counts as done once the move
 * that contains the first green hydrant is complete.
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
    public class StepConnectTwoGreen : TutorialStep
    {
        private const string BobMessage = "Swipe to connect two hydrants";
        private const string StepTitle = "STEP 1";

        private GameObject _greenHydrant1;
        private GameObject _greenHydrant2;


        public StepConnectTwoGreen(TutorialManager manager) : base(manager, isRotationAllowed: false) { }


        public override void StartStep()
        {
            // Must run first, because it fills the hydrant fields that the finger positions below
            // are computed from.
            base.StartStep();
            _tutorialManager.DisableSlideArea();
            DialogManager.Instance.ShowTutorialStep1();
            _tutorialManager.SetFingerMovePositions(_greenHydrant1, _greenHydrant2);
            _tutorialManager.SubstituteValidator(new StepConnectTwoGreenValidator());
            Debug.Log("Step 1 started");
        }


        protected override void FindRequiredElements()
        {
            List<BoardElementApplied> hydrants = FindUtils.FindAllHydrantsApplied();
            // If several hydrants match a test, the last one in the list wins. With no match the
            // field stays null.
            foreach (BoardElementApplied hydrant in hydrants)
            {
                if (TutorialUtils.IsFirstGreenHydrant(hydrant))
                {
                    _greenHydrant1 = hydrant.gameObject;
                }
                else if (TutorialUtils.IsSecondGreenHydrant(hydrant))
                {
                    _greenHydrant2 = hydrant.gameObject;
                }
            }
        }

        public override bool IsTutorialStepComplete()
        {
            return ManagerUtils.IsMoveComplete(_greenHydrant1.GetComponent<BoardElementApplied>());
        }
    }
}
