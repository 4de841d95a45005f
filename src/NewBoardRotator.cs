/*
 * Rotates the board in response to explicit calls. FollowFinger eases toward a swipe angle.
 * FlipRight and FlipLeft spin the board a half turn over several frames and then snap it to the
 * other face. FallBack eases it to whichever face is nearer. Each Update runs the flip step before
 * the fall back step. A flip or fall back can start only when no flip or fall back is active.
 */
using UnityEngine;
using Com.Cyvotix.FlipTheBoard.Model; 

/// <summary>
/// Rotates the board 
/// </summary>
public class NewBoardRotator : MonoBehaviour {
    /// <summary>
    /// Half-turn angle used both for the rear state and as the per-flip target.
    /// </summary>
    private const float HalfTurn = 179.9999f;
    private const float Delta = 2; 
    public float flipRotationSpeed;
    public float fallBackRotationSpeed;
    public float followFingerRotationSpeed;
    private BoardSides _rotationState;
    private bool _isFlippingRight;
    private bool _isFlippingLeft;
    /// <summary>
    /// Degrees turned so far in the current flip, positive for right and negative for left; cleared
    /// when the flip ends.
    /// </summary>
    private float _tempTotalFlipRotation;
    private bool _isFallingBack;
    readonly Quaternion FrontRotation = Quaternion.identity;
    readonly Quaternion RearRotation = Quaternion.AngleAxis(HalfTurn, Vector3.up);
    public bool IsRotating {
        get {
            return _isFlippingLeft || _isFlippingRight || _isFallingBack; 
        }
    }

    void Start() {
        _rotationState = BoardSides.Front;
        _isFlippingRight = false; 
        _isFlippingLeft = false; 
        _isFallingBack = false; 
    }

    void Update() {
        HandleFlip(); 
        HandleFallingBack(); 
    }

    public void FlipRight() {
        if (!IsRotating) {
            _isFlippingRight = true;
        }
    }

    public void FlipLeft() {
        if (!IsRotating) {
            _isFlippingLeft = true;
        }
    }

    public void FallBack() {
        if (!IsRotating) {
            _isFallingBack = true;
        }
    }

    public void Reset() {
        _rotationState = BoardSides.Front;
        _isFlippingRight = false; 
        _isFlippingLeft = false; 
        _isFallingBack = false; 
        _tempTotalFlipRotation = 0f; 
    }

    /// <summary>
    /// Not guarded here; the caller checks IsRotating first. The angle is measured from the current
    /// face, so the same swipe gives a different absolute angle after a flip.
    /// </summary>
    public void FollowFinger(float rotationAmount) {
        Quaternion requiredRotation = CalculateRequiredRotation(rotationAmount);
        transform.rotation = Quaternion.Lerp(transform.rotation, requiredRotation, followFingerRotationSpeed * Time.deltaTime);
    }

    private Quaternion CalculateRequiredRotation(float rotationAmount) {
        float requiredRotationY = 0f; 
        // Example: rotationAmount 0.5 on the front gives about 90 degrees; on the rear, -0.5 gives
        // about 90 and 0.5 about 270.
        if (_rotationState == BoardSides.Front) {
            requiredRotationY = rotationAmount * HalfTurn;
        } else if (_rotationState == BoardSides.Rear) {
            requiredRotationY = HalfTurn + rotationAmount * HalfTurn;
        }
        return Quaternion.AngleAxis(requiredRotationY, Vector3.up);
    }

    private void HandleFallingBack() {
        if (_isFallingBack) {
            Quaternion rotationAfterFallingBack = GetRotationAfterFallingBack();
            transform.rotation = Quaternion.Lerp(transform.rotation, rotationAfterFallingBack, fallBackRotationSpeed * Time.deltaTime);
            if (IsFallbackRotationFinished(rotationAfterFallingBack)) {
                Debug.Log("IsFallbackRotationFinished() - true"); 
                _isFallingBack = false;
            }
        }
    }

    private Quaternion GetRotationAfterFallingBack() {
        Quaternion rotationStateAfterFalling;
        Vector3 currentRotation = transform.rotation.eulerAngles;
        // This also sets the face that the next follow or flip starts from: y inside 90..270,
        // edges included, counts as rear.
        if (currentRotation.y < 90f || currentRotation.y > 270f) {
            rotationStateAfterFalling = FrontRotation;
            _rotationState = BoardSides.Front;
        } else {
            rotationStateAfterFalling = RearRotation;
            _rotationState = BoardSides.Rear;
        }
        return rotationStateAfterFalling;
    }

    private bool IsFallbackRotationFinished(Quaternion finalRotationState) {
        bool isFinished = false; 
        if (finalRotationState == FrontRotation) {
            if (IsCurrentRotationCloseToFront()) {
                isFinished = true;
                transform.rotation = FrontRotation;
            }
        } else if (finalRotationState == RearRotation) {
            if (IsCurrentRotationCloseToRear()) {
                isFinished = true;
                transform.rotation = RearRotation; 
            }
        }
        return isFinished; 
    }

    private bool IsCurrentRotationCloseToFront() {
        float y = transform.rotation.eulerAngles.y; 
        return y > 358f || y < Delta;
    }

    private bool IsCurrentRotationCloseToRear() {
        float y = transform.rotation.eulerAngles.y;
        return y > 178f && y < 182f;
    }

    private void HandleFlip() {         
        if (_isFlippingRight) {
            HandleRightFlip();
        } 
        if (_isFlippingLeft) {
            HandleLeftFlip();
        }
    }

    private void HandleRightFlip() {
        // Stops once about 177 degrees have been turned, and the last step may go past that;
        // AdjustRotation then sets the exact face rotation.
        if (_tempTotalFlipRotation >= 176.9999f) {
            AdjustRotation();
            _tempTotalFlipRotation = 0f;
            _isFlippingRight = false;
        } else {
            RotateRight(); 
        }
    }

    private void HandleLeftFlip() {
        if (_tempTotalFlipRotation <= -176.9999f) {
            AdjustRotation();
            _tempTotalFlipRotation = 0f;
            _isFlippingLeft = false;
        } else {
            RotateLeft();
        }
    }

    private void RotateRight() {
        RotateBoard(HalfTurn); 
    }

    private void RotateLeft() {
        RotateBoard(-(HalfTurn));
    }

    private void RotateBoard(float requiredRotation) {
        // Mathf.Lerp from 0 gives HalfTurn times flipRotationSpeed * deltaTime (clamped to 1),
        // a steady step rather than an ease. Example: speed 3 at deltaTime 0.02 turns about 10.8
        // degrees a frame, so a flip takes about 17 frames.
        float rotation = Mathf.Lerp(0f, requiredRotation, flipRotationSpeed * Time.deltaTime);
        // Rotate works in local space by default; the same step is added to the running total that
        // the flip handlers check.
        gameObject.transform.Rotate(new Vector3(0f, rotation, 0f));
        _tempTotalFlipRotation += rotation;
    }

    private void AdjustRotation() {
        // The new face comes from the stored state, not the flip direction, so left and right
        // flips end on the same front or rear rotation.
        if (_rotationState == BoardSides.Front) {
            _rotationState = BoardSides.Rear;
            transform.rotation = RearRotation;
        } else {
            _rotationState = BoardSides.Front;
            transform.rotation = FrontRotation;
        }
    }
} 
