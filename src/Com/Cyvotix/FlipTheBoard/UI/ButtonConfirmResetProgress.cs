/*
 * On click, resets overall progress through a new ProgressStorageManager, then destroys this
 * button's parent GameObject.
 */
using Com.Cyvotix.FlipTheBoard.PersistantStorage;
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.UI {
    public class ButtonConfirmResetProgress : MonoBehaviour {
        void OnClick() {
            new ProgressStorageManager().ResetOverallProgress();
            Destroy(transform.parent.gameObject);
        }
    }
}
