/*
 * Each time the level-complete panel is enabled, hides the Next button when GameManager reports
 * that the current level is the last, and shows it otherwise. The check therefore repeats for
 * every completed level.
 */
using Com.Cyvotix.FlipTheBoard.Managers;
using Com.Cyvotix.Framework;
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.UI {
    public class PanelLevelCompleteController : MonoBehaviour {
        public GameObject buttonNext;

        void OnEnable() {
            SetNextButtonVisibility();
        }

        private void SetNextButtonVisibility() {
            if (MonoSingleton<GameManager>.Instance.IsCurrentLevelLast == true) {
                buttonNext.Disable();
                Debug.Log("NEXT disable");
            } else {
                Debug.Log("NEXT enable");
                buttonNext.Enable();
            }
        }
    }
}
