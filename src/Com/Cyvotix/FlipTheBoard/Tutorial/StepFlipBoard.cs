/*
 * Third tutorial step, and the only one built with rotation allowed. It shows the slide area,
 * hides the trajectory markers and moves the finger to the height of a tagged marker in the scene.
 * Its validator rejects every move, so rotating the board is the only thing the player can do.
 */
using Com.Cyvotix.Framework;
using Com.Cyvotix.FlipTheBoard.BoardView;
using Com.Cyvotix.FlipTheBoard.Managers;
using Com.Cyvotix.FlipTheBoard.Model;
using Com.Cyvotix.FlipTheBoard.UI;
using Com.Cyvotix.FlipTheBoard.Utilities;
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.Tutorial
{
    public class StepFlipBoard : TutorialStep
    {
        private const string BobMessage = "Slide to rotate the board";
        private const string StepTitle = "STEP 3";

        private GameObject _slideMarker;
        private BoardRotator _boardRotator;


        public StepFlipBoard(TutorialManager manager) : base(manager, isRotationAllowed: true) { }


        public override void StartStep()
        {
            base.StartStep();
            _tutorialManager.EnableSlideArea();
            _tutorialManager.DisableTrajectory();
            DialogManager.Instance.ShowTutorialStep3();
            _tutorialManager.RepositionFingerToSlideArea(CalcSlideY());
            _tutorialManager.SubstituteValidator(new StepFlipBoardValidator());
        }

        /// <summary>
        /// Converts the marker's world position into the UI root's space and keeps only its y, so
        /// the finger slides horizontally at the marker's height.
        /// </summary>
        private float CalcSlideY()
        {
            return TutorialUtils.WorldToUiCameraPoint(_slideMarker, _tutorialManager.uiRoot).y;
        }


        protected override void FindRequiredElements()
        {
            _slideMarker = GameObject.FindGameObjectWithTag("SlidePositionMarker");
            _boardRotator = FindUtils.FindBoard().gameObject.GetComponent<BoardRotator>();
        }


        public override bool IsTutorialStepComplete()
        {
            // Done only when the rotator reports the rear side and IsReturningToFrontOrRearState is
            // false, so reaching the rear state alone is not enough.
            return _boardRotator.CurrentRotationState == BoardSides.Rear && !_boardRotator.IsReturningToFrontOrRearState;
        }
    }
}
