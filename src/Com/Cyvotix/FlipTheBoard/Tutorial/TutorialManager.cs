/*
 * Runs the guided tutorial on the first level of the City pack. StartTutorial builds the four
 * steps in order, shows the finger and markers and starts step one. From then on, Update polls the
 * current step every frame and, once it reports complete, starts the next step or finishes. Steps
 * call back into the manager to show or hide the slide area and trajectory markers, to place the
 * finger hint, and to swap the move validator on the main camera's input handler. FinishTutorial
 * restores the normal GameMoveValidator on that handler.
 */
using System.Collections.Generic;
using Com.Cyvotix.Framework;
using Com.Cyvotix.FlipTheBoard.InputHandlers;
using Com.Cyvotix.FlipTheBoard.Managers;
using Com.Cyvotix.FlipTheBoard.Moves;
using Com.Cyvotix.FlipTheBoard.UI;
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.Tutorial
{
    public class TutorialManager : MonoSingleton<TutorialManager>
    {
        public GameObject fingerGO;
        public GameObject pointFromGO;
        public GameObject pointToGO;

        public UIAnchor slideArea;
        public UIRoot uiRoot;

        private List<TutorialStep> _tutorialSteps;
        private BubbleConnectorMouseInput _connectorInput;


        public TutorialStep CurrentStep { get; private set; }


        public override void Init()
        {
            // Keeps Update from running before StartTutorial has created the steps, since Update
            // reads CurrentStep without a null check.
            enabled = false;
            _connectorInput = Camera.main.GetComponent<BubbleConnectorMouseInput>();
        }



        private void Update()
        {  
            if (CurrentStep.IsTutorialStepComplete())
            {
                StartNextStep();
            }
        }


        public void StartTutorialIfFirstLevel()
        {
            if (UIManager.Instance.CurrentLevelPackName == "City" &&
                GameManager.Instance.CurrentGameLevel.LevelIndex == 0)
            {
                StartTutorial();
            }
        }


        private void StartTutorial()
        {
            enabled = true;
            ActivateVisibleItems();
            InitTutorialsSteps();     
            CurrentStep.StartStep();   
        }


        private void StartNextStep()
        {
            int currentStepIndex = _tutorialSteps.IndexOf(CurrentStep);
            // At the last index the tutorial finishes, which disables this component and stops the
            // polling. Otherwise the next step starts within the same frame.
            if (currentStepIndex == _tutorialSteps.Count - 1)
            {
                FinishTutorial();
            }
            else
            {
                currentStepIndex += 1;
                CurrentStep = _tutorialSteps[currentStepIndex];
                CurrentStep.StartStep();
            }
        }


        private void InitTutorialsSteps()
        {
            _tutorialSteps = new List<TutorialStep>();
            _tutorialSteps.Add(new StepConnectTwoGreen(this));
            _tutorialSteps.Add(new StepFromRedToHoleFront(this));
            _tutorialSteps.Add(new StepFlipBoard(this));
            _tutorialSteps.Add(new StepFinishRedMove(this));
            CurrentStep = _tutorialSteps[0];
        }


        public void FinishTutorial()
        {
            DialogManager.Instance.DestroyAllDialogs();
            enabled = false;
            // Restores the slide area that steps 1 and 4 hide, so the player can rotate the board
            // again.
            EnableSlideArea();
            DeactivateVisibleItems();
            SubstituteValidator(new GameMoveValidator());
        }


        private void ActivateVisibleItems()
        {
            fingerGO.Enable();
            EnableSlideArea();
            EnableTrajectory();
        }

        private void DeactivateVisibleItems()
        {
            fingerGO.Disable();
            DisableTrajectory();
        }

        public void EnableTrajectory()
        {
            pointFromGO.Enable();
            pointToGO.Enable();
        }

        public void DisableTrajectory()
        {
            pointFromGO.Disable();
            pointToGO.Disable();
        }

        public void EnableSlideArea()
        {
            slideArea.gameObject.Enable();
        }

        public void DisableSlideArea()
        {
            slideArea.gameObject.Disable();
        }

        public void SetFingerMovePositions(GameObject goFrom, GameObject goTo)
        {
            // Both endpoints are converted into the UI root's space. Passing them on as Vector2
            // drops z for the trajectory markers, while the tween keeps the full Vector3.
            Vector3 posFrom = TutorialUtils.WorldToUiCameraPoint(goFrom, uiRoot);
            Vector3 posTo = TutorialUtils.WorldToUiCameraPoint(goTo, uiRoot);

            SetFingerTrajectoryPosition(posFrom, posTo);
            fingerGO.GetComponent<TweenPosition>().from = posFrom;
            fingerGO.GetComponent<TweenPosition>().to = posTo;
            SetFingerPositionToFrom();
        }

        public void RepositionFingerToSlideArea(float slideY)
        {
            // Only y changes here: the tween endpoints and the markers keep the x they got from
            // the previous SetFingerMovePositions call.
            fingerGO.GetComponent<TweenPosition>().from.y = slideY;
            fingerGO.GetComponent<TweenPosition>().to.y = slideY;
            Vector2 posFrom = new Vector2(pointFromGO.transform.localPosition.x, slideY);
            Vector2 posTo = new Vector2(pointToGO.transform.localPosition.x, slideY);
            SetFingerTrajectoryPosition(posFrom, posTo);
            SetFingerPositionToFrom();
        }

        private void SetFingerTrajectoryPosition(Vector2 posFrom, Vector2 posTo)
        {
            pointFromGO.transform.localPosition = posFrom;
            pointToGO.transform.localPosition = posTo;
        }

        private void SetFingerPositionToFrom()
        {
            // Puts the finger at the tween's starting point, so the hint begins where the swipe
            // begins.
            fingerGO.transform.localPosition = fingerGO.GetComponent<TweenPosition>().from;
        }

        public void SubstituteValidator(IMoveValidator validator)
        {
            Debug.Log(_connectorInput.MoveValidator.ToString());
            _connectorInput.MoveValidator = validator;
        }
    }
}
