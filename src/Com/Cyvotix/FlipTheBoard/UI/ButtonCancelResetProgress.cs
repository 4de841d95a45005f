/*
 * On click, destroys this button's parent GameObject and leaves progress untouched.
 */
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.UI {
    public class ButtonCancelResetProgress : MonoBehaviour {
        void OnClick() {
            Destroy(transform.parent.gameObject);
        }
    }
}
