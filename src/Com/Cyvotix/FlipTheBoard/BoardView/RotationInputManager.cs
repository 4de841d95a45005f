/*
 * Turns finger or mouse swipes into board rotation while a level is being played and no connector
 * drag is under way. A press records the start point and restarts a stopwatch. While the finger is
 * held, the horizontal distance from the start, divided by half the screen width, becomes a
 * coefficient in -1..1 that the board follows. On release, a quick, mostly horizontal swipe flips
 * the board, and anything else lets it fall back to the nearer face.
 */
using UnityEngine;
using Com.Cyvotix.Framework; 
using Com.Cyvotix.FlipTheBoard.InputHandlers; 
using Com.Cyvotix.FlipTheBoard.Managers; 

namespace Com.Cyvotix.FlipTheBoard.BoardView {
    public class RotationInputManager : MonoBehaviour {
        /// <summary>
        /// Milliseconds from press to release at or below which a swipe counts as a flip.
        /// </summary>
        private const long FastFlipTimeLimit = 200;
        private float _currentRotationCoef; 
        private NewBoardRotator _boardRotator;
        private BubbleConnectorMouseInput _connectorInput;
        private bool _swipeBegan;
        private Vector2 _startPosition;
        private Vector2 _previousPosition;
        /// <summary>
        /// Half the screen width, read at each use.
        /// </summary>
        private float MaxSwipeDistance { get { return Screen.width / 2f; } }
        private System.Diagnostics.Stopwatch _timer; 

        public float CurrentRotationCoef {
            get {
                return _currentRotationCoef; 
            }
            private set {
               _currentRotationCoef = Mathf.Clamp(value, -1f, 1f);
            }
        }

        void Awake() {
            _swipeBegan = false;
            CurrentRotationCoef = 0f;
            _boardRotator = GameObject.FindGameObjectWithTag("Board").GetComponent<NewBoardRotator>();
            _connectorInput = Camera.main.gameObject.GetComponent<BubbleConnectorMouseInput>(); 
            _timer = new System.Diagnostics.Stopwatch(); 
        }

        void Update() {
            if (GameManager.Instance.IsPlayingLevel && !_connectorInput.MoveBegan) {
                HandleSwipeInput();
            }
        }
            
        private void HandleSwipeInput() {
            if(InputUtils.IsMomentWhenFingerDown()) {
                Debug.Log("============================RotationInputManager - IsMomentWhenFingerDown()");
                HandleSwipeBegan();
                StartTrackingSwipeTime(); 
            } else if (_swipeBegan && InputUtils.IsFingerStayingOnScreen()) {
                HandleSwipeInProgress();
            } else if (_swipeBegan && InputUtils.IsFingerLiftedUp()) {
                StopTrackingSwipeTime();
                HandleSwipeEnd();
                Debug.Log("============================RotationInputManager - IsFingerLiftedUp(), time: " + _timer.ElapsedMilliseconds);
            }
        }

        private void HandleSwipeBegan() {
            _swipeBegan = true;
            _startPosition = Input.mousePosition;
            _previousPosition = _startPosition; 
        }

        private void HandleSwipeInProgress() {
            Vector2 currentPosition = Input.mousePosition;
            // Start minus current, so moving the finger left gives a positive x. Example: on a
            // 1000-pixel-wide screen, moving from x 700 to 450 gives 250 / 500 = 0.5.
            Vector2 delta = _startPosition - currentPosition; 
            CurrentRotationCoef = delta.x / MaxSwipeDistance;              
            AdjustSwipeToFinger(CurrentRotationCoef);
            _previousPosition = currentPosition; 
        }

       private void HandleSwipeEnd() {
            _swipeBegan = false;
            // Uses the last position seen while held, not the release point. If no hold frame ran,
            // delta is zero and the swipe does not count as horizontal, so the board falls back.
            Vector2 delta = _startPosition - _previousPosition;
            if (IsSwipeVeryFast() && IsSwipeHorizontal(delta)) {
                FastFlip(delta);
            } else {
                _boardRotator.FallBack();
            }
            CurrentRotationCoef = 0f;
        }

        private void AdjustSwipeToFinger(float rotationCoef) {
            // Following is skipped while a flip or fall back runs, including the fall back started
            // by the previous release, until it snaps.
            if (!_boardRotator.IsRotating) {
                _boardRotator.FollowFinger(rotationCoef);
            }
        }

        private void FastFlip(Vector2 delta) {
            // A positive x (finger moved left) turns the board by a positive y angle.
            if (delta.x > 0f) {
                _boardRotator.FlipRight();
            } else {
                _boardRotator.FlipLeft();
            }
        }

        private bool IsSwipeVeryFast() {
            return _timer.ElapsedMilliseconds <= FastFlipTimeLimit; 
        }

        private bool IsSwipeHorizontal(Vector2 delta) {
            return Mathf.Abs(delta.x) > Mathf.Abs(delta.y);
        }

        private void StartTrackingSwipeTime() {
            _timer.Reset(); 
            _timer.Start(); 
        }

        private void StopTrackingSwipeTime() {
            _timer.Stop(); 
        }
    } 
} 
