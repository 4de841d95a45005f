/*
 * Turns the board about its y axis between a front state with no rotation and a rear state at a
 * half turn. While IsRotating is set from outside, each frame eases the board toward an angle
 * taken from currentRotationCoef. Otherwise it eases back to whichever state is nearer and snaps
 * exactly onto it once inside a tolerance. CurrentRotationState changes only during that fall
 * back, so finger-driven angles are measured from the last face the board settled on.
 */
using UnityEngine;
using Com.Cyvotix.FlipTheBoard.Model; 

namespace Com.Cyvotix.FlipTheBoard.BoardView {
    /// <summary>
    /// Rotates the board 
    /// </summary>
    public class BoardRotator : MonoBehaviour {
        private const float HalfTurn = 180f;
        private const float HalfOfMaxRotationCoef = 0.5f; 
        /// <summary>
        /// Degrees of tolerance around 0 for the front snap; the rear snap uses a fixed 170 to 190
        /// range.
        /// </summary>
        private const float Delta = 10; 
        public float rotationSpeed;
        /// <summary>
        /// Set by other code and clamped every frame to -1..1, where 1 stands for a half turn.
        /// </summary>
        public float currentRotationCoef; 
        private Quaternion _frontStateRotation;
        private Quaternion _rearStateRotation;
        private float _requiredRotationY;

        public bool IsRotating { get; set; }
        public bool IsReturningToFrontOrRearState { get; private set; }
        public BoardSides CurrentRotationState { get; private set; }

        // Use this for initialization
        void Start() {
            CurrentRotationState = BoardSides.Front;
            _frontStateRotation = Quaternion.identity;
            _rearStateRotation = Quaternion.AngleAxis(HalfTurn, Vector3.up);
            IsRotating = false;
            IsReturningToFrontOrRearState = false; 
        }

        void Update() {
            currentRotationCoef = Mathf.Clamp(currentRotationCoef, -1f, 1f); 
            if (IsRotating) {
               AdjustRotationToFingerMovement(); 
            } else {
                // Fall back runs on every frame without rotation, even once the board has settled,
                // so this flag is true on those frames except the one in which the snap check
                // passes.
                IsReturningToFrontOrRearState = true; 
                RotateToFacingFrontOrRear();
            }
        }

        private void AdjustRotationToFingerMovement() {
           _requiredRotationY = CalculateRequiredRotation();            
           Quaternion requiredRotationQuaternion = Quaternion.Euler(0f, _requiredRotationY, 0f);         
           // Each frame moves rotationSpeed * deltaTime of the remaining way, so the board slows
           // as it nears the target; Quaternion.Lerp clamps that fraction to 1.
           transform.rotation = Quaternion.Lerp(transform.rotation, requiredRotationQuaternion, rotationSpeed * Time.deltaTime); 
        }

        /// <summary>
        /// Example: coef 0.5 on the front gives 90 degrees; on the rear, coef -0.5 gives 90 and
        /// coef 0.5 gives 270.
        /// </summary>
        private float CalculateRequiredRotation() {
            if (CurrentRotationState == BoardSides.Front) {
                return currentRotationCoef * HalfTurn;
            } else {
                return HalfTurn + currentRotationCoef * HalfTurn; 
            }
        }

        public void Reset() {
            CurrentRotationState = BoardSides.Front;
            currentRotationCoef = 0f;
            IsRotating = false;
            IsReturningToFrontOrRearState = false; 
        }

        #region Fall Back 
        private void RotateToFacingFrontOrRear() {
            Quaternion rotationStateToFallback = GetStateForFallback();
            transform.rotation = Quaternion.Lerp(transform.rotation, rotationStateToFallback, rotationSpeed * Time.deltaTime);
            if (IsFallbackRotationFinished(rotationStateToFallback)) {
                IsReturningToFrontOrRearState = false; 
            }
        }

        private Quaternion GetStateForFallback() {
            Quaternion rotationStateToFallback;
            Vector3 currentRotation = transform.rotation.eulerAngles;
            // eulerAngles.y lies in 0..360, so anything within 90 degrees of 0 counts as front,
            // and the rest, including exactly 90 and 270, counts as rear.
            if (currentRotation.y < 90f || currentRotation.y > 270f) {
                rotationStateToFallback = _frontStateRotation;
                CurrentRotationState = BoardSides.Front;
            } else {
                rotationStateToFallback = _rearStateRotation;
                CurrentRotationState = BoardSides.Rear; 
            }
            return rotationStateToFallback;
        }

        private bool IsFallbackRotationFinished(Quaternion finalRotationState) {
            bool isFinished = false; 
            // Once close enough, the rotation is set exactly and the coefficient cleared, so the
            // board rests on an exact state.
            if (finalRotationState == _frontStateRotation) {
                if (IsCurrentRotationCloseToFront()) {
                    isFinished = true;
                    currentRotationCoef = 0f;
                    transform.rotation = Quaternion.identity;
                }
            } else if (finalRotationState == _rearStateRotation) {
                if (IsCurrentRotationCloseToRear()) {
                    isFinished = true;
                    currentRotationCoef = 0f;
                    transform.rotation = Quaternion.Euler(0f, HalfTurn, 0f); 
                }
            }
            return isFinished; 
        }

        private bool IsCurrentRotationCloseToFront() {
            bool isCurrentRotationCloseToFront = false;
            float y = transform.rotation.eulerAngles.y; 
            if (y > 350f || y < Delta) {
                isCurrentRotationCloseToFront = true; 
            }
            return isCurrentRotationCloseToFront;
        }

        private bool IsCurrentRotationCloseToRear() {
            bool isCurrentRotationCloseToRear = false;
            float y = transform.rotation.eulerAngles.y;
            if (y > 170f && y < 190f) {
                isCurrentRotationCloseToRear = true;
            }
            return isCurrentRotationCloseToRear;
        }
        #endregion 
    }
} 
