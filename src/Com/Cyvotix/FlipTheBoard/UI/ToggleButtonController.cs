/*
 * Two-state toggle for the music or sound setting. OnEnable loads the persisted flag for audioType
 * into _currentState, and OnClick flips and saves it. Both then refresh the view: when off it
 * shows the disabled sprite and text, and when on it hides the sprite and shows the enabled text.
 */
using Com.Cyvotix.FlipTheBoard.Managers;
using Com.Cyvotix.FlipTheBoard.PersistantStorage;
using Com.Cyvotix.Framework;
using UnityEngine;

namespace Com.Cyvotix.FlipTheBoard.UI {
    public class ToggleButtonController : MonoBehaviour {
        public UISprite disabledSprite;
        public UILabel label;

        public AudioType audioType;

        public string enabledText, disabledText;

        private ToggleState _currentState;

        void OnEnable() {
            Debug.Log("Sound enabled? " + PlayerPrefsStorage.IsSoundEnabled() + " ,music " + PlayerPrefsStorage.IsMusicEnabled());
            // An audioType that is neither Music nor Sound leaves _currentState as it was.
            if (audioType.Equals(AudioType.Music)) {
                _currentState = PlayerPrefsStorage.IsMusicEnabled() ? ToggleState.On : ToggleState.Off;
            } else if (audioType.Equals(AudioType.Sound)) {
                _currentState = PlayerPrefsStorage.IsSoundEnabled() ? ToggleState.On : ToggleState.Off;
            }

            UpdateViewButton();
        }

        void OnClick() {
            _currentState = _currentState == ToggleState.On ? ToggleState.Off : ToggleState.On;
            // Any audioType other than Music is saved as the sound setting.
            if (audioType.Equals(AudioType.Music)) PlayerPrefsStorage.SetMusicStatus(_currentState == ToggleState.On);
            else PlayerPrefsStorage.SetSoundStatus(_currentState == ToggleState.On);
            UpdateViewButton();
        }

        private void ToggleOn() {
            _currentState = ToggleState.On;
            disabledSprite.gameObject.Disable();
            label.text = enabledText;
        }

        private void ToggleOff() {
            _currentState = ToggleState.Off;
            disabledSprite.gameObject.Enable();
            label.text = disabledText;
        }

        private void UpdateViewButton() {
            Debug.Log("UpdateViewButton(), state " + _currentState);
            if (_currentState == ToggleState.Off) {
                ToggleOff();
            } else {
                ToggleOn();
            }

            // Refits the NGUI collider to the widget, since the label text, and so the widget's
            // size, may have changed.
            NGUITools.AddWidgetCollider(gameObject);
        }
    }
}
