/*
 * Each frame copies boardParent's local rotation onto this object, so the wheel turns with the
 * board.
 */
using UnityEngine;
using Com.Cyvotix.FlipTheBoard.BoardView; 


/// <summary>
/// This class adjust the wheel graphics to rotation of the marble board.
/// </summary>
public class WheelController : MonoBehaviour {
    public Transform boardParent; 

    private void Update() {
        transform.localRotation = boardParent.localRotation;
    }
}
