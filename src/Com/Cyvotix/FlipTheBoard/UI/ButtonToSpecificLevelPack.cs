/*
 * Tile for one level pack. A click opens that pack's grid by levelPackName and logs the visit,
 * while the display methods toggle both the collider and which of the two icons is shown.
 */
using Com.Cyvotix.FlipTheBoard.Integration;
using Com.Cyvotix.FlipTheBoard.Managers;
using Com.Cyvotix.Framework;
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.UI {
    public class ButtonToSpecificLevelPack : MonoBehaviour {
        public string levelPackName;
        public GameObject levelPackIconEnabled;
        public GameObject levelPackIconDisabled;
        public UILabel levelPackAdditionalInfo;

        void OnClick() {
            MonoSingleton<UIManager>.Instance.ShowLevelPackGrid(levelPackName);
            FlurryAnalyticsLogger.LogLevelPackEntered(levelPackName);
        }

        public void DisplayAsUnlocked() {

            collider.enabled = true;
            
            levelPackIconEnabled.Enable();
            levelPackIconDisabled.Disable();
        }

        public void DisplayAsLocked() {
            // With the collider off, the tile stops receiving NGUI clicks, so a locked pack cannot
            // be opened.
            collider.enabled = false;
            
            levelPackIconEnabled.Disable();
            levelPackIconDisabled.Enable();
        }
    }
}
